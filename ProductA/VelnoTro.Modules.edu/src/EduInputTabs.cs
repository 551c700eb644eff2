/*
 * Builds the education module's three-tab input panel (main, education and labour-market pages),
 * gives each tab an icon, and localizes captions through the parent module's tag. A button asks
 * for Yes/No confirmation and then fills the variable fields with preset names and conditions, and
 * pushes survey design settings to the parent module. Every call that reaches the parent module is
 * skipped while ParentModule is null.
 */
using System;
using System.Windows.Forms;
using VelnoTro.Core;
using VelnoTro.Library;
using VelnoTro.Local;
using VelnoTro.Modules.Edu.Properties;

namespace VelnoTro.Modules.Edu
{
    public partial class EduInputTabs : BaseInputTabs, IInputTabs
    {
        /// <summary>
        /// Shared by all three tabs; the order images are added in gives the ImageIndex values used
        /// in SetIcons.
        /// </summary>
        private readonly ImageList _icons = new ImageList();

        public EduInputTabs() 
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates tabControl1 and the tab pages this
            // assigns icons to.
            SetIcons();
        }

        private void SetIcons()
        {
            // Insertion order fixes the indices: home 0, graduation 1, work 2, matched below to
            // the main, education and LM tabs.
            _icons.Images.Add(Resources.IconHome);
            _icons.Images.Add(Resources.IconGraduation);
            _icons.Images.Add(Resources.IconWork);

            tabControl1.ImageList = _icons;
            tabMain.ImageIndex = 0;
            tabEducation.ImageIndex = 1;
            tabLM.ImageIndex = 2;
        }

        public TabControl InputPages { get { return tabControl1; } }

        public void Localize()
        {
            // Without a parent module there is no module tag, so the designer texts remain as set.
            if (ParentModule == null) return;
            string mtag = ParentModule.ThisModuleProto.ModuleTag;
            string mod = mtag;
            // Only tabs, group boxes and the button are passed; the InputVarCombo fields are not
            // localized here.
            TEXT.LocalizeControls(mod, tabMain, gbMainVars, gbAnnualHHExpenditures, gbEducationalExpenditures, btnDefaultDHSVarNames);
            TEXT.LocalizeControls(mod, tabEducation, gbPreviousSchoolYear, gbCurrentSchoolYear, gbEducationSystem, gbCompletedEducation);
            TEXT.LocalizeControls(mod, tabLM, gbLM);
        }

        private void BtnDefaultDHSVarNamesClick(object sender, EventArgs e)
        {
            // Declining the dialog leaves every field unchanged.
            if (UserConfirmedDHS())
                SetInputsAccordingToDHS();
        }

        private void BtnDefaultDHSVarNamesMouseEnter(object sender, EventArgs e)
        {
            string text = TEXT.GetInterface("EDU_MODULE", "DHS_btn_hint");
            // The hint is shown only when a parent module is attached.
            if(ParentModule != null)
                ParentModule.SetStatusText(text);
        }

        private static bool UserConfirmedDHS()
        {
            string caption = TEXT.GetInterface("EDU_MODULE", "DHS_win_title");
            string message = TEXT.GetInterface("EDU_MODULE", "DHS_win_text");
            // Any answer other than Yes returns false and cancels the reset.
            DialogResult dialogResult = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            return dialogResult == DialogResult.Yes;
        }

        private void SetSurveySettings(StataSurveySetting s)
        {
            if (ParentModule != null)
                ParentModule.SetSurveySettings(s);
        }

        private void SetInputsAccordingToDHS()
        {
            var_HHID.SetStringValue("hhid");
            
            var_URBAN.SetStringValue("hv025");
            var_WA.SetStringValue("hv270");

            // Strata and unit variable lists go to the parent module, not to a field on these
            // tabs; the finite-population list holds one empty name.
            SetSurveySettings(new StataSurveySetting
            {
                StrataVars = new[] { "aHYwMjI=" },
                UnitsVars = new[] { "aHYwMjE=" },
                FinpopVars = new[] { "" }
            });

            Var_HHWEIGHT.SetStringValue("hv005");
            var_INTMONTH.SetStringValue("hv006");
            var_PRSNTM.SetStringValue("hv102");
            var_HEAD.SetStringValue("hv101");
            var_AGE.SetStringValue("hv105");
            var_GENDER.SetStringValue("hv104");
            // Fields without a preset get an empty string, which overwrites any value the user had
            // entered.
            var_ETHNIC1.SetStringValue("");
            var_ANNUAL_SPEND.SetStringValue("");
            var_EXP_FEES1.SetStringValue("");
            var_EXP_BOOKS1.SetStringValue("");
            var_EXP_TRANSP1.SetStringValue("");
            var_EXP_FOOD1.SetStringValue("");
            var_EXP_UNIF1.SetStringValue("");
            var_EXP_CONTRIB1.SetStringValue("");
            var_EXP_OTHER1.SetStringValue("");
            // These entries are comparison expressions such as hv126==1, not bare variable names,
            // passed through as plain strings.
            var_PRMRY_L.SetStringValue("hv126==1");
            var_SCNDRY_L.SetStringValue("hv126==2");
            var_PSTSCNDRY_L.SetStringValue("hv126==3");
            var_GRADE_L.SetStringValue("hv127");
            var_PRMRY.SetStringValue("hv122==1");
            var_SCNDRY.SetStringValue("hv122==2");
            var_PSTSCNDRY.SetStringValue("hv122==3");
            var_GRADE.SetStringValue("hv123");
            var_EVERSCH.SetStringValue("hv106>=1");
            var_PRMRY_C.SetStringValue("hv106==1");
            var_SCNDRY_C.SetStringValue("hv106==2");
            var_PSTSCNDRY_C.SetStringValue("hv106==3");
            // Combos not set here (labour-market, SPOUSE, RSNOSCH) and the numeric
            // education-system inputs keep their current values.
            var_GRADE_C.SetStringValue("hv107");
        }
    }
}
