/*
 * Code-behind for the FSSM input tabs: it localizes page and box captions, switches the
 * energy-specification fields, adds module tags and fills fields from lookup dialogs. Fields are
 * reached through InputsDispatcher by module key "fssm" and each control's TagVelnotro, not
 * through the designer fields. SetParentModule must run before Localize or any lookup, since
 * labels read ParentModule and lookup dialogs use ParentForm. SetEnabledControls runs after the
 * parent module loads and whenever the energy-specification radio changes, so the enabled fields
 * always follow the stored choice.
 */
namespace VelnoTro.Modules.FSSM
{
    #region

    using System;
    using System.Resources;
    using System.Windows.Forms;

    using VelnoTro.Controls;
    using VelnoTro.Core.Interfaces;
    using VelnoTro.Library;
    using VelnoTro.Local;

    #endregion

    public partial class InputTabs : BaseInputTabs, IInputTabs
    {
        #region Constructors and Destructors

#pragma warning disable RCS1209 // Order constructor initializer.
        /// <summary>
        /// Constructor of the input tab object
        /// </summary>
        public InputTabs()
            : base()
        {
            // Builds every page and control and wires the radio and BRATE button events; nothing
            // else may touch the controls before this call.
            this.InitializeComponent();
        }
#pragma warning restore RCS1209 // Order constructor initializer.

        #endregion

        #region Public Properties

        public TabControl InputPages => this.tabControl1;

        #endregion

        #region Public Methods and Operators

        public void Localize()
        {
            // Each caption comes from GetFieldLabel, so ParentModule must already be set or this
            // throws before any caption changes.
            this.PgHousehold.Text = this.GetFieldLabel("FSSM_PG_HOUSEHOLD");
            this.pgIndividual.Text = this.GetFieldLabel("FSSM_PG_INDIVIDUAL");
            this.PgHead.Text = this.GetFieldLabel("FSSM_PG_HEAD");
            this.PgFood.Text = this.GetFieldLabel("FSSM_PG_FOOD");
            this.pgCountry1.Text = this.GetFieldLabel("FSSM_PG_COUNTRY1");
            this.pgCountry2.Text = this.GetFieldLabel("FSSM_PG_COUNTRY2");
            this.pgCountry3.Text = this.GetFieldLabel("FSSM_PG_COUNTRY3");
            this.pgParameters.Text = this.GetFieldLabel("PAGE_PARAMETERS");
            this.GB_KCALSPEC.Text = this.GetFieldLabel("FSSM_BOX_KCALSPEC");
            this.gbEstCv.Text = this.GetFieldLabel("GB_EST_CV");
            this.gbEstDer.Text = this.GetFieldLabel("GB_EST_DER");
            this.gbMicroNutri.Text = this.GetFieldLabel("GB_MICRONUTRI");
            this.gbCustomVars.Text = this.GetFieldLabel("gbCustomVars");
            this.groupBox2.Text = this.GetFieldLabel("GB_VITAMINS");
            this.groupBox1.Text = this.GetFieldLabel("GB_MINERALS");
        }
        #endregion

        #region Methods

        /// <summary>
        /// Permet de retourner le bon label en fonction du fichier de ressources
        /// </summary>
        /// <param name="fieldTag">
        /// Le tag d'VelnoTro pour lequel on veut le label
        /// </param>
        /// <returns>
        /// le label dans le fichier de resource
        /// </returns>
        private string GetFieldLabel(string fieldTag)
        {
            // The module tag picks which resource entries the label is read from, so the same
            // field tag can yield different text per module.
            string tag = this.ParentModule.ThisModuleProto.ModuleTag;
            string fieldValue = TEXT.GetProperFieldAttribute(fieldTag, "label", tag);
            return fieldValue;
        }

        /// <summary>
        /// React on the user energy specification choice
        /// </summary>
        /// <param name="sender">
        /// The object which send the event
        /// </param>
        /// <param name="e">
        /// The event
        /// </param>
        private void UnboxedRadioInput1InputTextChanged(object sender, EventArgs e)
        {
            // Fires on every change of the FSSM_KCALSPEC radio, keeping the enabled fields in step
            // with the user's choice.
            SetEnabledControls();
        }

        public static void SetEnabledControls()
        {
            // Static and tag-based, so it reads the live controls through the dispatcher rather
            // than this instance's fields. "MACRO" enables protein, fat, carbohydrate, alcohol and
            // fibre and disables FDKCAL; any other value, empty included, does the reverse.
            var isKcalMacro = GetControl("FSSM_KCALSPEC").StringValue == "MACRO";
            GetControl("FSSM_FDKCAL").Enabled = !isKcalMacro;
            GetControl("FSSM_FDPRO").Enabled = isKcalMacro;
            GetControl("FSSM_FDFAT").Enabled = isKcalMacro;
            GetControl("FSSM_FDCAR").Enabled = isKcalMacro;
            GetControl("FSSM_FDALC").Enabled = isKcalMacro;
            GetControl("FSSM_FDFIB").Enabled = isKcalMacro;
        }

        private static IInputControl GetControl(string tagVelnotro)
        {
            // The tags are the TagVelnotro strings set in the designer, such as "FSSM_FDKCAL" on
            // FDKCAL.
            IInputControl control = InputsDispatcher.GetControlByTag("fssm", tagVelnotro);
            return control;
        }

        public override void SetParentModule(IModuleExt value)
        {
            base.SetParentModule(value);
            // Hooked after the base call because base.SetParentModule is what sets ParentModule.
            this.ParentModule.GenerateTags += this.velnotro_fssm_module_GenerateTags;
        }

        protected override void ParentModule_AfterLoad(object sender, System.EventArgs e)
        {
            base.ParentModule_AfterLoad(sender, e);
            // Called after the base handler so the loaded radio value, not the designer default,
            // decides which fields are enabled.
            SetEnabledControls();
        }

        private string velnotro_fssm_module_GenerateTags(string existingTags)
        {
            // Trim removes the leading space when existingTags is empty, so "" becomes "MDEROK
            // AAOK …" with no leading blank.
            string addedTags = existingTags + " MDEROK AAOK FDITEMOK FDGRPOK FDAGGROK FDMICROITEMOK FDMICROGRPOK FDMICROOK";
            return addedTags.Trim();
        }

        #region boutons de lookups
        private void BtnClickLookupAll(object sender, EventArgs e)
        {
            string param = this.LookupParameters();
            // An empty string means the dialog was cancelled, so no control is touched.
            if (param == string.Empty)
            {
                return;
            }

            // The dialog returns tab-separated "tag=value" pairs. For example,
            // "BRATE=12\tHIU5MR=." sets only the BRATE control, since "." and empty values are
            // skipped, and tags with no matching control are ignored.
            string[] lines = param.Split('\t');
            foreach (string line in lines)
            {
                string[] ligneValues = line.Split('=');
                if (ligneValues[1] != "." && ligneValues[1] != "")
                {
                    IInputControl control = InputsDispatcher.GetControlByTag("fssm", ligneValues[0]);
                    if (control != null)
                    {
                        control.SetStringValue(ligneValues[1]);
                    }
                }
            }
        }

        private string LookupParameters()
        {
            LookupParametersForm form = new LookupParametersForm();
            // Null arguments leave the selection to the form's own defaults.
            form.SelectItems(null, null);
            if (form.ShowDialog(this.ParentForm) != DialogResult.OK)
            {
                return string.Empty;
            }

            return form.Parameters;
        }

        private void SetSingleLookupValue(string query)
        {
            string result = this.GetSingleLookupValue(query);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }

            // The query string doubles as the control tag, so each lookup button's query must
            // match the TagVelnotro of the field it fills, as "BRATE" does for Num_BRATE.
            IInputControl control = InputsDispatcher.GetControlByTag("fssm", query);
            if (control != null)
            {
                control.SetStringValue(result);
            }
        }

        private string GetSingleLookupValue(string query)
        {
            LookupParametersForm form = new LookupParametersForm();
            // The query narrows the dialog to the one parameter, so Parameters comes back as a
            // single "name=value" pair.
            form.SetParamsQuery(query);
            form.SelectItems(null, null);
            if (form.ShowDialog(this.ParentForm) != DialogResult.OK)
            {
                return string.Empty;
            }

            string result = form.Parameters;
            string[] lines = result.Split('=');
            // "." or an empty value counts as no result, so the caller leaves the field unchanged.
            if (lines[1] == "." || lines[1] == string.Empty)
            {
                return string.Empty;
            }

            return lines[1];
        }

        private void btnClickLookup_BRATE(object sender, EventArgs e)
        {
            this.SetSingleLookupValue("BRATE");
        }

        private void btnClickLookup_COEFFVAR(object sender, EventArgs e)
        {
            this.SetSingleLookupValue("COEFFVAR");
        }

        private void btnClickLookup_SKEWNESS(object sender, EventArgs e)
        {
            this.SetSingleLookupValue("SKEWNESS");
        }

        private void btnClickLookup_MDER(object sender, EventArgs e)
        {
            this.SetSingleLookupValue("MDER");
        }

        private void btnClickLookup_ADER(object sender, EventArgs e)
        {
            this.SetSingleLookupValue("ADER");
        }

        private void btnClickLookup_DES(object sender, EventArgs e)
        {
            this.SetSingleLookupValue("DES");
        }

        private void btnClickLookup_PCTLOSS(object sender, EventArgs e)
        {
            this.SetSingleLookupValue("PCTLOSS");
        }

        private void btnClickLookup_DEC(object sender, EventArgs e)
        {
            this.SetSingleLookupValue("DEC");
        }
        #endregion
        #endregion
    }
}
