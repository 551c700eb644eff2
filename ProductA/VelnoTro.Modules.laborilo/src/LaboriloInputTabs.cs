using System.Windows.Forms;
using VelnoTro.Local;

namespace VelnoTro.Modules.Laborilo
{
    /// <summary>
    /// The labour (ILO) module's input pages: one input per tag LaboriloValidator reads, grouped
    /// as its tables are (person, labour status, job, welfare, custom table statistics). DATAFILE, INDLVL and CHNGS come from the file selectors, CUSTROW and CUSTCOL
    /// from the custom table page.
    /// </summary>
    public class LaboriloInputTabs : BaseInputTabs, IInputTabs
    {
        private const string ModuleTag = "laborilo";

        private readonly TabControl tabControl1 = new TabControl { Dock = DockStyle.Fill };
        private readonly TabPage tabPerson;
        private readonly TabPage tabStatus;
        private readonly TabPage tabJob;
        private readonly TabPage tabWelfare;
        private readonly TabPage tabCustom;

        public LaboriloInputTabs()
        {
            tabPerson = AddPage(tabControl1, "tabPerson", Vars("AGE GENDER REGION URBAN EDUCAT ENRSCH"));
            tabStatus = AddPage(tabControl1, "tabStatus", Vars("EMPLOYED UNEMPLOYED INACTRSN UNEMPDUR WORK_MORE"));
            tabJob = AddPage(tabControl1, "tabJob", Vars("WORKCAT EMP_WAGE EMP_OAW EMP_CFW OCCUPATION SECTOR BROAD_SCTR PUBLIC_SCTR "
                + "CONTRACT JOB2 HOURS UNION SS_CONTR EARNINGS"));
            tabWelfare = AddPage(tabControl1, "tabWelfare", Vars("WA PLINE PCE"));
            tabCustom = AddPage(tabControl1, "tabCustom", Vars("CUSTOUT CUSTOUT2 WEIGHTS"), Flags("CUSTMEAN CUSTMEDIAN CUSTTOTAL CUSTRATIO "
                + "CUSTROWPROP CUSTCOLPROP CUSTROWDIST CUSTCOLDIST CUSTP0 CUSTP1 CUSTP2 CUSTGINI CUSTTHEIL CUSTCONCENTR CUSTCOUNTW"));
            Controls.Add(tabControl1);
        }

        public TabControl InputPages { get { return tabControl1; } }

        public void Localize()
        {
            TEXT.LocalizeControls(ModuleTag, tabPerson, tabStatus, tabJob, tabWelfare, tabCustom);
        }
    }
}
