using System;
using System.IO;
using System.Windows.Forms;
using Moq;
using VelnoTro.Config;
using VelnoTro.Controls;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Library;
using VelnoTro.Local;
using VelnoTro.Modules;
using Xunit;

namespace VelnoTro.Tests
{
    /// <summary>
    /// The rules of the module plug-ins' validators (agro, edu, fssm, laborilo, poverty); for the
    /// two modules whose input tabs are new, the tags come from their own tabs.
    /// </summary>
    public class ModulePluginsTests
    {
        [Fact]
        public void AgroLandFromSlandAloneServesLandTablesButNotPlotTables()
        {
            var v = new VelnoTro.Modules.Agro.AgroValidator();
            v.SetupHash("DATAFILE HHID URBAN REGION WA SLAND");
            Assert.True(v.IsTableFeasible("table_a1"));
            Assert.False(v.IsTableFeasible("table_a4"));
            v.SetupHash("DATAFILE HHID URBAN REGION WA PLOT_HHID PLOT_AREA");
            Assert.True(v.IsTableFeasible("table_a4"));
            v.SetupHash("DATAFILE HHID URBAN REGION PLOT_HHID PLOT_AREA");
            Assert.False(v.IsTableFeasible("table_a1"));
            Assert.False(v.IsTableFeasible("no_such_table"));
        }

        [Fact]
        public void EduSpendingTableNeedsAnyOneExpenditureItem()
        {
            var v = new VelnoTro.Modules.Edu.EduValidator();
            v.SetupHash("DATAFILE HHID AGE GENDER PRMRY ANNUAL_SPEND");
            Assert.False(v.IsTableFeasible("table15"));
            v.SetupHash("DATAFILE HHID AGE GENDER PRMRY ANNUAL_SPEND EXP_UNIF");
            Assert.True(v.IsTableFeasible("table15"));
            Assert.False(v.IsTableFeasible("table16"));
        }

        [Fact]
        public void FssmDietaryEnergyFromCaloriesOrFromTheFullMacronutrientSet()
        {
            var v = new VelnoTro.Modules.FSSM.FSSMValidator();
            v.SetupHash("DATAFILE KCAL FSSM_FDKCAL");
            Assert.True(v.IsTableFeasible("SATS_DEC"));
            Assert.False(v.IsTableFeasible("SATS_MACRO"));
            v.SetupHash("DATAFILE MACRO FSSM_FDPRO FSSM_FDCAR FSSM_FDFAT FSSM_FDALC");
            Assert.False(v.IsTableFeasible("SATS_DEC"));
            v.SetupHash("DATAFILE MACRO FSSM_FDPRO FSSM_FDCAR FSSM_FDFAT FSSM_FDALC FSSM_FDFIB");
            Assert.True(v.IsTableFeasible("SATS_DEC"));
        }

        [Fact]
        public void PovertyTabsGiveTheTagsOfChildTablesByChildCountAndOfCustomStatistics()
        {
            WithModuleSession("poverty", () =>
            {
                var tabs = new VelnoTro.Modules.Poverty.InputTabs();
                using (Tab(tabs))
                {
                    Set("poverty", "WA", "pce");
                    Set("poverty", "HHSZ", "hhsize");
                    Set("poverty", "PLINE", "pline");
                    Set("poverty", "NCHILD06", "kids");
                    Set("poverty", "CUSTMEAN", "1");
                    Set("poverty", "CUSTOUT", "pce");
                    var v = new VelnoTro.Modules.Poverty.PovertyValidator();
                    v.SetupHash("DATAFILE " + InputsDispatcher.AvailableTags("poverty"));
                    Assert.True(v.IsTableFeasible("table47"));
                    Assert.False(v.IsTableFeasible("table41"));
                    Assert.True(v.IsTableFeasible("F1"));
                    Assert.False(v.IsTableFeasible("F2"));
                    Assert.Equal(3, tabs.InputPages.TabPages.Count);
                }
            });
        }

        [Fact]
        public void LaboriloTabsGiveTheTagsOfVulnerableEmploymentButNotOfPoverty()
        {
            WithModuleSession("laborilo", () =>
            {
                var tabs = new VelnoTro.Modules.Laborilo.LaboriloInputTabs();
                using (Tab(tabs))
                {
                    Set("laborilo", "GENDER", "sex");
                    Set("laborilo", "EMPLOYED", "emp");
                    Set("laborilo", "EMP_CFW", "cfw");
                    Set("laborilo", "AGE", "age");
                    var v = new VelnoTro.Modules.Laborilo.LaboriloValidator();
                    v.SetupHash("DATAFILE " + InputsDispatcher.AvailableTags("laborilo"));
                    Assert.True(v.IsTableFeasible("emp_vulnerable"));
                    Assert.False(v.IsTableFeasible("pov_sex_age"));
                }
            });
        }

        static void Set(string module, string tag, string value)
        {
            InputsDispatcher.GetControlByTag(module, tag).SetStringValue(value);
        }

        static Form Tab(Control c)
        {
            var form = new Form();
            form.Controls.Add(c);
            form.CreateControl();
            return form;
        }

        /// <summary>
        /// Its own settings folder and session (every release language), the module active while
        /// its tabs are created, as the module screen has it.
        /// </summary>
        static void WithModuleSession(string moduleTag, Action body)
        {
            string root = Path.Combine(Path.GetTempPath(), "plug_" + Guid.NewGuid().ToString("N"));
            string ini = Path.Combine(root, "session", "INI");
            Directory.CreateDirectory(ini);
            Directory.CreateDirectory(Path.Combine(root, "session", "ADO"));
            Directory.CreateDirectory(Path.Combine(root, "config", "VELNOTRO"));
            foreach (string lang in LanguageManager.GetReleaseLanguages().Split())
                foreach (string file in new[] { "interface_", "fields_", "strings_" })
                    File.WriteAllText(Path.Combine(ini, file + lang + ".ini"), "");
            PivotReportTests.ForgetSettingsAndSession();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
            Configuration.WriteStringValue("APPLICATIONS", "VELNOTRO_session", Path.Combine(root, "session"));
            Configuration.WriteStringValue("VELNOTRO", "HomeDir", Path.Combine(root, "program"));
            Configuration.CommitIniSettings();
            InputControlsTests.CloseSession();
            var dispatcher = new Mock<IModulesDispatcher>();
            dispatcher.Setup(d => d.CreatingModuleProto.ModuleTag).Returns(moduleTag);
            var module = new Mock<IModule>();
            module.Setup(m => m.ModuleInfo.ModuleName).Returns(moduleTag);
            try
            {
                Directory.CreateDirectory(Path.Combine(VelnoTro_Session.SessionFolder, "ADAM", moduleTag, "INI"));
                AbstractInputContainer.RegisterModulesDispatcher(dispatcher.Object);
                VariablesDispatcher.SetActiveModuleTag(moduleTag);
                InputsDispatcher.SetActiveModule(module.Object);
                body();
            }
            finally
            {
                AbstractInputContainer.RegisterModulesDispatcher(null);
                InputControlsTests.CloseSession();
                PivotReportTests.ForgetSettingsAndSession();
                Directory.Delete(root, true);
            }
        }
    }
}
