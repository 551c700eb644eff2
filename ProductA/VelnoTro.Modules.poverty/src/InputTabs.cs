using System.Windows.Forms;
using VelnoTro.Library;
using VelnoTro.Local;

namespace VelnoTro.Modules.Poverty
{
    /// <summary>
    /// The poverty module's input pages: one input per tag PovertyValidator reads, grouped as its
    /// tables are (household variables and poverty line, individual variables, custom table
    /// statistics). DATAFILE, INDLVL and CHNGS come from the file selectors, CUSTROW and CUSTCOL
    /// from the custom table page.
    /// </summary>
    public class InputTabs : BaseInputTabs, IInputTabs
    {
        private const string ModuleTag = "poverty";

        private readonly TabControl tabControl1 = new TabControl { Dock = DockStyle.Fill };
        private readonly TabPage tabMain;
        private readonly TabPage tabIndividual;
        private readonly TabPage tabCustom;

        public InputTabs()
        {
            tabMain = AddPage(tabControl1, "tabMain",
                Vars("HHID WA PLINE HHSZ URBAN REGION SLAND NCHILD06 INCOME"), new InputVarComboEditable { TagVelnotro = "CUSTOMHH" });
            tabIndividual = AddPage(tabControl1, "tabIndividual",
                Vars("HEAD AGE GENDER EDUCAT STATUS"), new InputVarComboEditable { TagVelnotro = "CUSTOMIND" });
            tabCustom = AddPage(tabControl1, "tabCustom", Vars("CUSTOUT CUSTOUT2 WEIGHTS"), Flags("CUSTMEAN CUSTMEDIAN CUSTTOTAL CUSTRATIO "
                + "CUSTROWPROP CUSTCOLPROP CUSTROWDIST CUSTCOLDIST CUSTP0 CUSTP1 CUSTP2 CUSTGINI CUSTTHEIL CUSTCONCENTR CUSTCOUNTW"));
            Controls.Add(tabControl1);
        }

        public TabControl InputPages { get { return tabControl1; } }

        public void Localize()
        {
            TEXT.LocalizeControls(ModuleTag, tabMain, tabIndividual, tabCustom);
        }
    }
}
