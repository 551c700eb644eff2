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
    }
}
