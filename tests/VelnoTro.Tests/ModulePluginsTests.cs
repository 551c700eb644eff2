/*
 * Checks the module validators' rules for which tables can be built, feeding SetupHash a
 * space-separated list of available tags. For poverty and laborilo the list is not written by
 * hand: values are set on the module's real input tabs, and InputsDispatcher gives the tags. The
 * theory copies each module's shipped INI files into a temporary session and merges them as the
 * modules manager does. It then walks every control of the module's page and looks for texts still
 * shown as "#key#" markers, and does the same for the "ZZZ" keys its Grapher reads.
 * WithModuleSession owns all the static setup and teardown around each body.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Moq;
using VelnoTro.Config;
using VelnoTro.Controls;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Library;
using VelnoTro.Local;
using VelnoTro.Modules;
using VelnoTro.Modules.Manager;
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
            // WA and SLAND without plot variables serve land table a1 but not plot table a4.
            v.SetupHash("DATAFILE HHID URBAN REGION WA SLAND");
            Assert.True(v.IsTableFeasible("table_a1"));
            Assert.False(v.IsTableFeasible("table_a4"));
            // PLOT_HHID with PLOT_AREA makes a4 feasible.
            v.SetupHash("DATAFILE HHID URBAN REGION WA PLOT_HHID PLOT_AREA");
            Assert.True(v.IsTableFeasible("table_a4"));
            // Without WA and SLAND, a1 fails even though the plot variables are there; an unknown
            // table name is never feasible.
            v.SetupHash("DATAFILE HHID URBAN REGION PLOT_HHID PLOT_AREA");
            Assert.False(v.IsTableFeasible("table_a1"));
            Assert.False(v.IsTableFeasible("no_such_table"));
        }

        [Fact]
        public void EduSpendingTableNeedsAnyOneExpenditureItem()
        {
            var v = new VelnoTro.Modules.Edu.EduValidator();
            // Annual spending alone is not enough for table15. Adding a single expenditure item
            // such as EXP_UNIF is, while table16 stays infeasible.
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
            // KCAL with FSSM_FDKCAL is enough for SATS_DEC but not for SATS_MACRO.
            v.SetupHash("DATAFILE KCAL FSSM_FDKCAL");
            Assert.True(v.IsTableFeasible("SATS_DEC"));
            Assert.False(v.IsTableFeasible("SATS_MACRO"));
            // The macronutrients without FSSM_FDFIB are not enough; adding FSSM_FDFIB makes
            // SATS_DEC feasible.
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
                // The tabs are created inside the session while "poverty" is active, so their
                // inputs register under it.
                var tabs = new VelnoTro.Modules.Poverty.InputTabs();
                using (Tab(tabs))
                {
                    // Each value is set through GetControlByTag, so every tag must belong to an
                    // input on these tabs.
                    Set("poverty", "WA", "pce");
                    Set("poverty", "HHSZ", "hhsize");
                    Set("poverty", "PLINE", "pline");
                    Set("poverty", "NCHILD06", "kids");
                    Set("poverty", "CUSTMEAN", "1");
                    Set("poverty", "CUSTOUT", "pce");
                    var v = new VelnoTro.Modules.Poverty.PovertyValidator();
                    // "DATAFILE" is put in front of the tags, as in the lists written by hand
                    // above.
                    v.SetupHash("DATAFILE " + InputsDispatcher.AvailableTags("poverty"));
                    // Given these inputs, table47 and F1 are feasible, table41 and F2 are not.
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
                    // The tags come from the laborilo tabs, so only inputs actually on those tabs
                    // count.
                    v.SetupHash("DATAFILE " + InputsDispatcher.AvailableTags("laborilo"));
                    Assert.True(v.IsTableFeasible("emp_vulnerable"));
                    Assert.False(v.IsTableFeasible("pov_sex_age"));
                }
            });
        }

        /// <summary>
        /// With the shipped texts merged as the modules manager merges them, every label of the
        /// module's page, every input's status-bar hint and every radio item's label and hint has
        /// its text: none is a "#key#" marker. So has every "ZZZ" key the module's Grapher reads,
        /// with the keys it builds: MULT and the divisor the engine writes, sp's TITLE_ and its
        /// channels.
        /// </summary>
        [Theory]
        [InlineData("agro", typeof(VelnoTro.Modules.Agro.VelnotroModuleDefinitionSupplier), "VelnoTro.Modules.agro")]
        [InlineData("edu", typeof(VelnoTro.Modules.Edu.VelnotroModuleDefinitionSupplier), "VelnoTro.Modules.edu")]
        [InlineData("finhealth", typeof(VelnoTro.Modules.Finhealth.VelnotroModuleDefinitionSupplier), "VelnoTro.Modules.finhealth")]
        [InlineData("fssm", typeof(VelnoTro.Modules.FSSM.VelnotroModuleDefinitionSupplier), "VelnoTro.Modules.fssm")]
        [InlineData("gender", typeof(VelnoTro.Modules.Gender.VelnotroModuleDefinitionSupplier), "VelnoTro.Modules.gender")]
        [InlineData("health", typeof(VelnoTro.Modules.Health.VelnotroModuleDefinitionSupplier), "VelnoTro.Modules.health")]
        [InlineData("labor", typeof(VelnoTro.Modules.Labor.VelnotroModuleDefinitionSupplier), "VelnoTro.Modules.labor")]
        [InlineData("laborilo", typeof(VelnoTro.Modules.Laborilo.VelnotroModuleDefinitionSupplier), "VelnoTro.Modules.laborilo")]
        [InlineData("livestock", typeof(VelnoTro.Modules.Livestock.VelnotroModuleDefinitionSupplier), "VelnoTro.Modules.livestock")]
        [InlineData("poverty", typeof(VelnoTro.Modules.Poverty.VelnotroModuleDefinitionSupplier), "VelnoTro.Modules.poverty")]
        [InlineData("povineq", typeof(VelnoTro.Modules.Povineq.VelnotroModuleDefinitionSupplier), "VelnoTro.Modules.povineq")]
        [InlineData("rbf", typeof(VelnoTro.Modules.RBF.VelnotroModuleDefinitionSupplier), "VelnoTro.Modules.rbf")]
        [InlineData("sp", typeof(VelnoTro.Modules.SP.VelnotroModuleDefinitionSupplier), "VelnoTro.Modules.sp")]
        public void EveryLabelAndHintOfAModulePageHasItsText(string tag, Type supplier, string folder)
        {
            WithModuleSession(tag, () =>
            {
                // The supplier is created by reflection from the type given in the theory's data.
                var definition = ((IVelnotroModuleDefinitionSupplier) Activator.CreateInstance(supplier)).GetVelnotroModuleDefinition();
                // Climbs four folders up from the test output folder, to where the module source
                // folders sit.
                string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..");
                // The shipped session INI files overwrite the empty language files
                // WithModuleSession wrote.
                foreach (string file in Directory.GetFiles(Path.Combine(source, "ProductA", "VelnoTro", "session", "INI")))
                    File.Copy(file, VelnoTro_Session.FileInSessionFolder(Path.Combine("INI", Path.GetFileName(file))), true);
                // The module's own INI files go into its ADAM folder in the session.
                foreach (string file in Directory.GetFiles(Path.Combine(source, "ProductA", folder, "INI")))
                    File.Copy(file, VelnoTro_Session.FileInAdamFolder(Path.Combine("INI", Path.GetFileName(file)), tag), true);
                var modules = new Dictionary<string, IVelnotroModuleDefinition> { { tag, definition } };
                // The merger is given the session's ADAM folder, with a trailing separator, and
                // three null arguments.
                var merger = new VelnotroModuleIniFilesMerger(VelnoTro_Session.FileInSessionFolder("ADAM" + Path.DirectorySeparatorChar), null, null, null);
                // Merges the fields_ language files and then builds the common fields, as the
                // modules manager does before the page is shown.
                merger.MergeLngFiles(modules, "fields_");
                merger.CreateCommonFieldsNeu(modules);

                // The page type comes from the definition. The parent module is set before
                // Localize, so localizing sees the module's tag.
                var tabs = (IInputTabs) Activator.CreateInstance(definition.InputsType);
                var module = new Mock<IModuleExt>();
                module.Setup(m => m.ThisModuleProto.ModuleTag).Returns(tag);
                tabs.SetParentModule(module.Object);
                tabs.Localize();
                // Declared as null first so the lambda can call itself on child controls.
                Func<Control, IEnumerable<string>> texts = null;
                texts = c =>
                {
                    // A radio group reads a label and a hint per item; one not given its items yet has a single empty item.
                    var radio = c as RadioGroupControl;
                    if (radio != null)
                        return radio.GetItems().Where(i => i != "")
                            .SelectMany(i => new[] { "label", "hint" }.Select(a => TEXT.GetProperFieldAttribute(radio.Tag_VelnoTro + "." + i, a, tag)));
                    var input = c as InputContainer;
                    // An input with no tag contributes no hint; other controls contribute only
                    // their Text.
                    return new[] { c.Text, input == null || string.IsNullOrEmpty(input.TagVelnotro) ? "" : input.HintText }
                        .Concat(c.Controls.Cast<Control>().SelectMany(texts));
                };
                // Strings of two characters or fewer are not checked. Any longer one that is not a
                // valid translation fails the test.
                Assert.Empty(texts(tabs.InputPages).Where(t => t.Length > 2 && !TEXT.IsValidTranslation(t)));

                // Suffixes of the keys Grapher builds by appending to a literal, so "ZZZTITLE_"
                // yields TITLE_t, TITLE_sa, TITLE_lm and TITLE_si.
                var built = new Dictionary<string, string[]> { { "MULT", new[] { "1" } }, { "TITLE_", new[] { "t", "sa", "lm", "si" } } };
                string grapher = Path.Combine(source, folder, "src", "Grapher.cs");
                // Group 1 is the word after "ZZZ" in a string literal. Group 2 matches when a "+"
                // follows, and then the word is expanded through built. Only MULT and TITLE_ may
                // be followed by "+", since any other word would make the dictionary lookup throw.
                // A module with no Grapher.cs has no keys to check.
                var keys = File.Exists(grapher) ? Regex.Matches(File.ReadAllText(grapher), "\"ZZZ(\\w*)\"(\\s*\\+)?").Cast<System.Text.RegularExpressions.Match>()
                    .SelectMany(m => m.Groups[2].Success ? built[m.Groups[1].Value].Select(s => m.Groups[1].Value + s) : new[] { m.Groups[1].Value }) : new string[0];
                // Each key is looked up with its "ZZZ" prefix in the module's strings.
                Assert.Empty(keys.Where(k => !TEXT.IsValidTranslation(TEXT.GetString("ZZZ" + k, tag))));
            });
        }

        static void Set(string module, string tag, string value)
        {
            // Finds the input among those registered for the module by its tag, then sets its
            // value as a string.
            InputsDispatcher.GetControlByTag(module, tag).SetStringValue(value);
        }

        /// <summary>
        /// Handles are created before any value is set; disposing the returned form disposes the
        /// tabs.
        /// </summary>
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
            // A GUID-named temporary root holds the session, its INI and ADO folders, and the
            // settings folder, so no two runs share files.
            string root = Path.Combine(Path.GetTempPath(), "plug_" + Guid.NewGuid().ToString("N"));
            string ini = Path.Combine(root, "session", "INI");
            Directory.CreateDirectory(ini);
            Directory.CreateDirectory(Path.Combine(root, "session", "ADO"));
            Directory.CreateDirectory(Path.Combine(root, "config", "VELNOTRO"));
            foreach (string lang in LanguageManager.GetReleaseLanguages().Split())
                foreach (string file in new[] { "interface_", "fields_", "strings_" })
                    File.WriteAllText(Path.Combine(ini, file + lang + ".ini"), "");
            // Settings are forgotten before the config home is changed. Unlike ActivateModule,
            // this always overwrites XDG_CONFIG_HOME, so the settings below are written under this
            // run's own folder.
            PivotReportTests.ForgetSettingsAndSession();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
            // Points the session and the home folder into the temporary root, then commits before
            // closing the session, so the session opened next uses the new path.
            Configuration.WriteStringValue("APPLICATIONS", "VELNOTRO_session", Path.Combine(root, "session"));
            Configuration.WriteStringValue("VELNOTRO", "HomeDir", Path.Combine(root, "program"));
            Configuration.CommitIniSettings();
            InputControlsTests.CloseSession();
            // The modules dispatcher and the module are mocked with the same tag the active module
            // is given below.
            var dispatcher = new Mock<IModulesDispatcher>();
            dispatcher.Setup(d => d.CreatingModuleProto.ModuleTag).Returns(moduleTag);
            var module = new Mock<IModule>();
            module.Setup(m => m.ModuleInfo.ModuleName).Returns(moduleTag);
            try
            {
                // The theory copies module INI files into this folder, so it has to exist first.
                Directory.CreateDirectory(Path.Combine(VelnoTro_Session.SessionFolder, "ADAM", moduleTag, "INI"));
                // Registered before body runs, so the tabs body creates register under this
                // module.
                AbstractInputContainer.RegisterModulesDispatcher(dispatcher.Object);
                VariablesDispatcher.SetActiveModuleTag(moduleTag);
                InputsDispatcher.SetActiveModule(module.Object);
                body();
            }
            finally
            {
                // Runs even when body throws: it unregisters the dispatcher, clears the session
                // and settings, and deletes the whole temporary tree.
                AbstractInputContainer.RegisterModulesDispatcher(null);
                InputControlsTests.CloseSession();
                PivotReportTests.ForgetSettingsAndSession();
                Directory.Delete(root, true);
            }
        }
    }
}
