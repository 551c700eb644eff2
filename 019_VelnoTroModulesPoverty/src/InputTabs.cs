using System.Windows.Forms;
using VelnoTro.Controls;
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
            tabMain = AddPage("tabMain",
                Vars("HHID WA PLINE HHSZ URBAN REGION SLAND NCHILD06 INCOME"), new InputVarComboEditable { TagVelnotro = "CUSTOMHH" });
            tabIndividual = AddPage("tabIndividual",
                Vars("HEAD AGE GENDER EDUCAT STATUS"), new InputVarComboEditable { TagVelnotro = "CUSTOMIND" });
            tabCustom = AddPage("tabCustom", Vars("CUSTOUT CUSTOUT2 WEIGHTS"), Flags("CUSTMEAN CUSTMEDIAN CUSTTOTAL CUSTRATIO "
                + "CUSTROWPROP CUSTCOLPROP CUSTROWDIST CUSTCOLDIST CUSTP0 CUSTP1 CUSTP2 CUSTGINI CUSTTHEIL CUSTCONCENTR CUSTCOUNTW"));
            Controls.Add(tabControl1);
        }

        public TabControl InputPages { get { return tabControl1; } }

        public void Localize()
        {
            TEXT.LocalizeControls(ModuleTag, tabMain, tabIndividual, tabCustom);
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
