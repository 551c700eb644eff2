using System.Windows.Forms;
using VelnoTro.Controls;
using VelnoTro.Library;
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
            tabPerson = AddPage("tabPerson", Vars("AGE GENDER REGION URBAN EDUCAT ENRSCH"));
            tabStatus = AddPage("tabStatus", Vars("EMPLOYED UNEMPLOYED INACTRSN UNEMPDUR WORK_MORE"));
            tabJob = AddPage("tabJob", Vars("WORKCAT EMP_WAGE EMP_OAW EMP_CFW OCCUPATION SECTOR BROAD_SCTR PUBLIC_SCTR "
                + "CONTRACT JOB2 HOURS UNION SS_CONTR EARNINGS"));
            tabWelfare = AddPage("tabWelfare", Vars("WA PLINE PCE"));
            tabCustom = AddPage("tabCustom", Vars("CUSTOUT CUSTOUT2 WEIGHTS"), Flags("CUSTMEAN CUSTMEDIAN CUSTTOTAL CUSTRATIO "
                + "CUSTROWPROP CUSTCOLPROP CUSTROWDIST CUSTCOLDIST CUSTP0 CUSTP1 CUSTP2 CUSTGINI CUSTTHEIL CUSTCONCENTR CUSTCOUNTW"));
            Controls.Add(tabControl1);
        }

        public TabControl InputPages { get { return tabControl1; } }

        public void Localize()
        {
            TEXT.LocalizeControls(ModuleTag, tabPerson, tabStatus, tabJob, tabWelfare, tabCustom);
        }

        private static Control[] Vars(string tags)
        {
            string[] t = tags.Split();
            var inputs = new Control[t.Length];
            for (int i = 0; i < t.Length; i++) inputs[i] = new InputVarCombo { TagVelnotro = t[i] };
            return inputs;
        }

        private static Control[] Flags(string tags)
        {
            string[] t = tags.Split();
            var inputs = new Control[t.Length];
            for (int i = 0; i < t.Length; i++) inputs[i] = new BinaryInput { TagVelnotro = t[i] };
            return inputs;
        }

        /// <summary>
        /// A page whose inputs stand one under another; the page's Tag names its label in the
        /// module's fields file.
        /// </summary>
        private TabPage AddPage(string tag, Control[] inputs, params Control[] more)
        {
            var page = new TabPage { Tag = tag, Name = tag, Text = tag };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            foreach (Control c in inputs) AddInput(panel, c);
            foreach (Control c in more) AddInput(panel, c);
            page.Controls.Add(panel);
            tabControl1.TabPages.Add(page);
            return page;
        }

        private static void AddInput(Control panel, Control input)
        {
            input.Width = 420;
            panel.Controls.Add(input);
        }
    }
}
