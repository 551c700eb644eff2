/*
 * A WinForms control that edits survey design settings: a strata grid, poststratification
 * variables, and a variance-method choice with its replicate-variable lists and Fay and MSE
 * options. SetSurveySettings fills every input from a StataSurveySetting as strings.
 * RB_METHODSE_SelectionChanged and RecheckFay enable and show inputs based on the current values.
 * The constructor builds the controls first, then applies these rules once so the first display
 * matches the designer defaults: method "LNR" and Fay off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Controls;
using VelnoTro.Controls.InputControls;
using VelnoTro.Core;
using VelnoTro.Library;
using VelnoTro.Local;
using GridInput;

namespace VelnoTro.Modules.CustomTabs
{
    public class SVY_Inputs : UserControl
    {
        private System.ComponentModel.IContainer components;
        private NewGridInput Grid_SVYSTRAT;
        private ComboboxInput CMBO_SINGLE;
        private System.Windows.Forms.GroupBox groupBox1;
        private InputVarCombo Var_PS_WEIGHTS;
        private InputVarCombo Var_PS_STRATA;
        private InputVarCombo Var_JKR_VLIST;
        private InputVarCombo Var_BRR_VLIST;
        private BinaryInput Check_CHKB_MSE;
        private NumericInput NB_FAYVALUE;
        private BinaryInput Check_CHKB_FAY;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private TableLayoutPanel FayLayoutPanel;
        private TableLayoutPanel tableLayoutPanel3;
        private GroupBox groupBox2;
        private Panel FayPanel;
        private VelnoTro.Controls.InputControls.UnboxedRadioInput RB_METHODSE;

        public SVY_Inputs()
        {
            InitializeComponent();
            Var_BRR_VLIST.HideLabel();
            Var_BRR_VLIST.AllowMultiVarSelect = true;
            Var_JKR_VLIST.HideLabel();
            Var_JKR_VLIST.AllowMultiVarSelect = true;
            NB_FAYVALUE.HideLabel();
            // The index argument is ignored, so 0 is only a placeholder. With "LNR" selected, this
            // hides or disables every BRR- and JKR-only input.
            RB_METHODSE_SelectionChanged(0);
            RecheckFay();
        }

        public void Localize()
        {
            // The designer captions are placeholders until this replaces them with localized text.
            this.groupBox1.Text = TEXT.GetInterface("SVY_FORM", "PoststratPage");
            groupBox2.Text = TEXT.GetInterface("SVY_FORM", "gbxMethodVariance");
        }

        public void SetSurveySettings(StataSurveySetting S)
        {
            string v = "" ;
            // Maps the numeric method to a radio code: 0 is LNR, 1 is BRR and 2 is JKR. Any other
            // value falls back to LNR.
            switch (S.VarianceMethod)
            {
                case 0:
                    v = "LNR";
                    break;
                case 1:
                    v = "BRR";
                    break;
                case 2:
                    v= "JKR";
                    break;
                default:
                    v = "LNR";
                    break;
            }
            this.RB_METHODSE.SetStringValue(v);
            this.Var_BRR_VLIST.SetStringValue(S.BrrVars);
            this.Var_JKR_VLIST.SetStringValue(S.JkrVars);
            // Booleans are written as "1" or "0", the same form the enable checks compare against.
            this.Check_CHKB_FAY.SetStringValue((S.FayAdjust == true) ? "1" : "0");
            this.NB_FAYVALUE.SetStringValue(S.Fay.ToString());
            this.Check_CHKB_MSE.SetStringValue((S.UseMse == true) ? "1" : "0");
            this.Var_PS_STRATA.SetStringValue(S.PoststrataVar);
            this.Var_PS_WEIGHTS.SetStringValue(S.PoststratumWeightVar);

            string val = "";
            for (int i = 0; i < S.StrataVars.Length; i++)
            {
                val += S.UnitsVars[i] + "," + S.StrataVars[i] + "," + S.FinpopVars[i] + "\\";
            }
            if (val.Length > 0) val = val.Substring(0, val.Length - 1);
            Grid_SVYSTRAT.SetStringValue(val);

        }

        private void CHKB_FAY_InputTextChanged(object sender, EventArgs e)
        {
            RecheckFay();
        }

        private void RecheckFay()
        {
            // The Fay value stays editable only while the checkbox holds "1".
            NB_FAYVALUE.Enabled = Check_CHKB_FAY.StringValue == "1";
        }

        /// <summary>
        /// Works from the selected code in StringValue. The MSE option applies to both BRR and JKR,
        /// the Fay controls to BRR only, and the Fay value also needs its checkbox ticked.
        /// </summary>
        private void RB_METHODSE_SelectionChanged(int newButtonIndex)
        {
            string v = RB_METHODSE.StringValue;
            Var_BRR_VLIST.Enabled = v == "BRR";
            Var_JKR_VLIST.Enabled = v == "JKR";
            Check_CHKB_MSE.Enabled = (v == "BRR" || v == "JKR");
            Check_CHKB_MSE.Visible = (v == "BRR" || v == "JKR");

            Check_CHKB_FAY.Visible = (v == "BRR");
            Check_CHKB_FAY.Enabled = (v == "BRR");
            NB_FAYVALUE.Enabled = (v == "BRR" && Check_CHKB_FAY.StringValue == "1");
            NB_FAYVALUE.Visible = (v == "BRR");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox1 = new System.Windows.Forms.GroupBox();
            Var_PS_WEIGHTS = new VelnoTro.Library.InputVarCombo();
            Var_PS_STRATA = new VelnoTro.Library.InputVarCombo();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            groupBox2 = new System.Windows.Forms.GroupBox();
            tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            FayPanel = new System.Windows.Forms.Panel();
            FayLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            NB_FAYVALUE = new VelnoTro.Controls.NumericInput();
            Check_CHKB_FAY = new VelnoTro.Controls.BinaryInput();
            Check_CHKB_MSE = new VelnoTro.Controls.BinaryInput();
            Var_JKR_VLIST = new VelnoTro.Library.InputVarCombo();
            Var_BRR_VLIST = new VelnoTro.Library.InputVarCombo();
            RB_METHODSE = new VelnoTro.Controls.InputControls.UnboxedRadioInput();
            Grid_SVYSTRAT = new VelnoTro.Controls.InputControls.NewGridInput();
            panel1 = new System.Windows.Forms.Panel();
            CMBO_SINGLE = new VelnoTro.Controls.ComboboxInput();
            groupBox1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            groupBox2.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            FayPanel.SuspendLayout();
            FayLayoutPanel.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            //
            this.groupBox1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.groupBox1.Controls.Add(((System.Windows.Forms.Control)(this.Var_PS_WEIGHTS)));
            this.groupBox1.Controls.Add(((System.Windows.Forms.Control)(this.Var_PS_STRATA)));
            this.groupBox1.Location = new System.Drawing.Point(0x3, 0x3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(0x10b, 0x4f);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            this.Var_PS_WEIGHTS.AllowMultiVarSelect = false;
            ((System.Windows.Forms.Control)(this.Var_PS_WEIGHTS)).Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            ((VelnoTro.Controls.InputContainer)(this.Var_PS_WEIGHTS)).EditEnabled = true;
            ((VelnoTro.Controls.LabelledInputContainer)(this.Var_PS_WEIGHTS)).InputWidth = 120;
            ((VelnoTro.Controls.LabelledInputContainer)(this.Var_PS_WEIGHTS)).LabelHidden = false;
            ((System.Windows.Forms.Control)(this.Var_PS_WEIGHTS)).Location = new System.Drawing.Point(0x6, 0x2e);
            ((System.Windows.Forms.Control)(this.Var_PS_WEIGHTS)).Name = "Var_PS_WEIGHTS";
            ((System.Windows.Forms.Control)(this.Var_PS_WEIGHTS)).Size = new System.Drawing.Size(0xff, 20);
            ((VelnoTro.Controls.AbstractInputContainer)(this.Var_PS_WEIGHTS)).StringValue = "";
            ((System.Windows.Forms.Control)(this.Var_PS_WEIGHTS)).TabIndex = 1;
            ((VelnoTro.Controls.AbstractInputContainer)(this.Var_PS_WEIGHTS)).TagVelnotro = "PS_WEIGHTS";
            this.Var_PS_STRATA.AllowMultiVarSelect = false;
            ((System.Windows.Forms.Control)(this.Var_PS_STRATA)).Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            ((VelnoTro.Controls.InputContainer)(this.Var_PS_STRATA)).EditEnabled = true;
            ((VelnoTro.Controls.LabelledInputContainer)(this.Var_PS_STRATA)).InputWidth = 120;
            ((VelnoTro.Controls.LabelledInputContainer)(this.Var_PS_STRATA)).LabelHidden = false;
            ((System.Windows.Forms.Control)(this.Var_PS_STRATA)).Location = new System.Drawing.Point(0x6, 0x13);
            ((System.Windows.Forms.Control)(this.Var_PS_STRATA)).Name = "Var_PS_STRATA";
            ((System.Windows.Forms.Control)(this.Var_PS_STRATA)).Size = new System.Drawing.Size(0xff, 20);
            ((VelnoTro.Controls.AbstractInputContainer)(this.Var_PS_STRATA)).StringValue = "";
            ((System.Windows.Forms.Control)(this.Var_PS_STRATA)).TabIndex = 0;
            ((VelnoTro.Controls.AbstractInputContainer)(this.Var_PS_STRATA)).TagVelnotro = "PS_STRATA";
            // 
            // tableLayoutPanel1
            //
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55.93221f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 44.06779f));
            tableLayoutPanel1.Controls.Add(groupBox2, 0, 1);
            tableLayoutPanel1.Controls.Add(Grid_SVYSTRAT, 0, 0);
            tableLayoutPanel1.Controls.Add(panel1, 1, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 135F));
            tableLayoutPanel1.Size = new System.Drawing.Size(632, 291);
            tableLayoutPanel1.TabIndex = 5;
            // 
            // groupBox2
            // 
            tableLayoutPanel1.SetColumnSpan(groupBox2, 2);
            groupBox2.Controls.Add(tableLayoutPanel3);
            groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox2.Location = new System.Drawing.Point(3, 159);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(626, 129);
            groupBox2.TabIndex = 6;
            groupBox2.TabStop = false;
            groupBox2.Text = "groupBox2";
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.ColumnCount = 2;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 275F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100.0F));
            tableLayoutPanel3.Controls.Add(FayPanel, 1, 3);
            tableLayoutPanel3.Controls.Add(Check_CHKB_MSE, 0, 3);
            tableLayoutPanel3.Controls.Add(Var_JKR_VLIST, 1, 2);
            tableLayoutPanel3.Controls.Add(Var_BRR_VLIST, 1, 1);
            tableLayoutPanel3.Controls.Add(RB_METHODSE, 0, 0);
            tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel3.Location = new System.Drawing.Point(3, 16);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 4;
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            tableLayoutPanel3.Size = new System.Drawing.Size(620, 110);
            tableLayoutPanel3.TabIndex = 0;
            // 
            // FayPanel
            // 
            FayPanel.Controls.Add(FayLayoutPanel);
            FayPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            FayPanel.Location = new System.Drawing.Point(278, 81);
            FayPanel.Name = "FayPanel";
            FayPanel.Size = new System.Drawing.Size(339, 26);
            FayPanel.TabIndex = 7;
            // 
            // FayLayoutPanel
            // 
            FayLayoutPanel.ColumnCount = 2;
            FayLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 64.56044F));
            FayLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35.43956F));
            FayLayoutPanel.Controls.Add((System.Windows.Forms.Control)NB_FAYVALUE, 1, 0);
            FayLayoutPanel.Controls.Add((System.Windows.Forms.Control)Check_CHKB_FAY, 0, 0);
            FayLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            FayLayoutPanel.Location = new System.Drawing.Point(0, 0);
            FayLayoutPanel.Name = "FayLayoutPanel";
            FayLayoutPanel.RowCount = 1;
            FayLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            FayLayoutPanel.Size = new System.Drawing.Size(339, 26);
            FayLayoutPanel.TabIndex = 0;
            // 
            // NB_FAYVALUE
            // 
            ((System.Windows.Forms.Control)NB_FAYVALUE).Dock = System.Windows.Forms.DockStyle.Fill;
            ((VelnoTro.Controls.InputContainer)NB_FAYVALUE).EditEnabled = true;
            ((VelnoTro.Controls.LabelledInputContainer)NB_FAYVALUE).InputWidth = 60;
            ((VelnoTro.Controls.LabelledInputContainer)NB_FAYVALUE).LabelHidden = false;
            ((System.Windows.Forms.Control)NB_FAYVALUE).Location = new System.Drawing.Point(221, 3);
            ((System.Windows.Forms.Control)NB_FAYVALUE).MaximumSize = new System.Drawing.Size(1000, 20);
            ((System.Windows.Forms.Control)NB_FAYVALUE).MinimumSize = new System.Drawing.Size(100, 20);
            ((System.Windows.Forms.Control)NB_FAYVALUE).Name = "NB_FAYVALUE";
            ((System.Windows.Forms.Control)NB_FAYVALUE).Size = new System.Drawing.Size(115, 20);
            ((VelnoTro.Controls.AbstractInputContainer)NB_FAYVALUE).StringValue = "0";
            ((System.Windows.Forms.Control)NB_FAYVALUE).TabIndex = 5;
            ((VelnoTro.Controls.AbstractInputContainer)NB_FAYVALUE).TagVelnotro = "FAYVALUE";
            // 
            // Check_CHKB_FAY
            // 
            ((System.Windows.Forms.Control)Check_CHKB_FAY).Dock = System.Windows.Forms.DockStyle.Fill;
            ((VelnoTro.Controls.InputContainer)Check_CHKB_FAY).EditEnabled = true;
            ((VelnoTro.Controls.LabelledInputContainer)Check_CHKB_FAY).InputWidth = 15;
            ((VelnoTro.Controls.LabelledInputContainer)Check_CHKB_FAY).LabelHidden = false;
            ((System.Windows.Forms.Control)Check_CHKB_FAY).Location = new System.Drawing.Point(3, 3);
            ((System.Windows.Forms.Control)Check_CHKB_FAY).MaximumSize = new System.Drawing.Size(1000, 20);
            ((System.Windows.Forms.Control)Check_CHKB_FAY).MinimumSize = new System.Drawing.Size(100, 20);
            ((System.Windows.Forms.Control)Check_CHKB_FAY).Name = "Check_CHKB_FAY";
            ((System.Windows.Forms.Control)Check_CHKB_FAY).Size = new System.Drawing.Size(212, 20);
            ((VelnoTro.Controls.AbstractInputContainer)Check_CHKB_FAY).StringValue = "0";
            ((System.Windows.Forms.Control)Check_CHKB_FAY).TabIndex = 4;
            ((VelnoTro.Controls.AbstractInputContainer)Check_CHKB_FAY).TagVelnotro = "CHKB_FAY";
            ((VelnoTro.Controls.InputContainer)Check_CHKB_FAY).InputTextChanged += this.CHKB_FAY_InputTextChanged;
            // 
            // Check_CHKB_MSE
            // 
            ((System.Windows.Forms.Control)Check_CHKB_MSE).Dock = System.Windows.Forms.DockStyle.Fill;
            ((VelnoTro.Controls.InputContainer)Check_CHKB_MSE).EditEnabled = true;
            ((VelnoTro.Controls.LabelledInputContainer)Check_CHKB_MSE).InputWidth = 15;
            ((VelnoTro.Controls.LabelledInputContainer)Check_CHKB_MSE).LabelHidden = false;
            ((System.Windows.Forms.Control)Check_CHKB_MSE).Location = new System.Drawing.Point(3, 81);
            ((System.Windows.Forms.Control)Check_CHKB_MSE).MaximumSize = new System.Drawing.Size(1000, 20);
            ((System.Windows.Forms.Control)Check_CHKB_MSE).MinimumSize = new System.Drawing.Size(100, 20);
            ((System.Windows.Forms.Control)Check_CHKB_MSE).Name = "Check_CHKB_MSE";
            ((System.Windows.Forms.Control)Check_CHKB_MSE).Size = new System.Drawing.Size(269, 20);
            ((VelnoTro.Controls.AbstractInputContainer)Check_CHKB_MSE).StringValue = "0";
            ((System.Windows.Forms.Control)Check_CHKB_MSE).TabIndex = 2;
            ((VelnoTro.Controls.AbstractInputContainer)Check_CHKB_MSE).TagVelnotro = "CHKB_MSE";
            // 
            // Var_JKR_VLIST
            // 
            Var_JKR_VLIST.AllowMultiVarSelect = false;
            ((System.Windows.Forms.Control)Var_JKR_VLIST).Dock = System.Windows.Forms.DockStyle.Fill;
            ((VelnoTro.Controls.InputContainer)Var_JKR_VLIST).EditEnabled = true;
            ((VelnoTro.Controls.LabelledInputContainer)Var_JKR_VLIST).InputWidth = 120;
            ((VelnoTro.Controls.LabelledInputContainer)Var_JKR_VLIST).LabelHidden = false;
            ((System.Windows.Forms.Control)Var_JKR_VLIST).Location = new System.Drawing.Point(278, 55);
            ((System.Windows.Forms.Control)Var_JKR_VLIST).Name = "Var_JKR_VLIST";
            ((System.Windows.Forms.Control)Var_JKR_VLIST).Size = new System.Drawing.Size(339, 20);
            ((VelnoTro.Controls.AbstractInputContainer)Var_JKR_VLIST).StringValue = "";
            ((System.Windows.Forms.Control)Var_JKR_VLIST).TabIndex = 3;
            ((VelnoTro.Controls.AbstractInputContainer)Var_JKR_VLIST).TagVelnotro = "JKR_VLIST";
            // 
            // Var_BRR_VLIST
            // 
            Var_BRR_VLIST.AllowMultiVarSelect = false;
            ((System.Windows.Forms.Control)Var_BRR_VLIST).Dock = System.Windows.Forms.DockStyle.Fill;
            ((VelnoTro.Controls.InputContainer)Var_BRR_VLIST).EditEnabled = true;
            ((VelnoTro.Controls.LabelledInputContainer)Var_BRR_VLIST).InputWidth = 120;
            ((VelnoTro.Controls.LabelledInputContainer)Var_BRR_VLIST).LabelHidden = false;
            ((System.Windows.Forms.Control)Var_BRR_VLIST).Location = new System.Drawing.Point(278, 29);
            ((System.Windows.Forms.Control)Var_BRR_VLIST).Name = "Var_BRR_VLIST";
            ((System.Windows.Forms.Control)Var_BRR_VLIST).Size = new System.Drawing.Size(339, 20);
            ((VelnoTro.Controls.AbstractInputContainer)Var_BRR_VLIST).StringValue = "";
            ((System.Windows.Forms.Control)Var_BRR_VLIST).TabIndex = 2;
            ((VelnoTro.Controls.AbstractInputContainer)Var_BRR_VLIST).TagVelnotro = "BRR_VLIST";
            // 
            // RB_METHODSE
            // 
            RB_METHODSE.ButtonsFlow = System.Windows.Forms.FlowDirection.TopDown;
            RB_METHODSE.ControlWidth = 300;
            ((System.Windows.Forms.Control)RB_METHODSE).Dock = System.Windows.Forms.DockStyle.Fill;
            ((VelnoTro.Controls.InputContainer)RB_METHODSE).EditEnabled = true;
            ((System.Windows.Forms.Control)RB_METHODSE).Location = new System.Drawing.Point(3, 3);
            ((System.Windows.Forms.Control)RB_METHODSE).Name = "RB_METHODSE";
            tableLayoutPanel3.SetRowSpan((System.Windows.Forms.Control)RB_METHODSE, 3);
            ((System.Windows.Forms.Control)RB_METHODSE).Size = new System.Drawing.Size(269, 72);
            ((VelnoTro.Controls.AbstractInputContainer)RB_METHODSE).StringValue = "LNR";
            ((System.Windows.Forms.Control)RB_METHODSE).TabIndex = 8;
            ((VelnoTro.Controls.AbstractInputContainer)RB_METHODSE).TagVelnotro = "METHODSE";
            RB_METHODSE.SelectionChanged += this.RB_METHODSE_SelectionChanged;
            //
            // Grid_SVYSTRAT
            //
            Grid_SVYSTRAT.ActiveCellColor = System.Drawing.SystemColors.Highlight;
            Grid_SVYSTRAT.ActiveCellTextColor = System.Drawing.SystemColors.HighlightText;
            Grid_SVYSTRAT.ActiveLineColor = System.Drawing.SystemColors.GradientActiveCaption;
            Grid_SVYSTRAT.ActiveLineTextColor = System.Drawing.SystemColors.ControlText;
            Grid_SVYSTRAT.AllowDrop = true;
            Grid_SVYSTRAT.AllowDuplicates = true;
            Grid_SVYSTRAT.AllowRowsReordering = true;
            Grid_SVYSTRAT.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            Grid_SVYSTRAT.BackgroundColor = System.Drawing.SystemColors.Window;
            Grid_SVYSTRAT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Grid_SVYSTRAT.CurrentActiveCellColor = System.Drawing.SystemColors.Highlight;
            Grid_SVYSTRAT.CurrentActiveCellTextColor = System.Drawing.SystemColors.HighlightText;
            Grid_SVYSTRAT.CurrentActiveLineColor = System.Drawing.SystemColors.Window;
            Grid_SVYSTRAT.CurrentActiveLineTextColor = System.Drawing.SystemColors.ControlText;
            Grid_SVYSTRAT.CurrentBackgroundColor = System.Drawing.SystemColors.Window;
            Grid_SVYSTRAT.Dock = System.Windows.Forms.DockStyle.Fill;
            Grid_SVYSTRAT.GridTitleVisible = true;
            Grid_SVYSTRAT.InputWidth = 347;
            Grid_SVYSTRAT.IsRequired = false;
            Grid_SVYSTRAT.Location = new System.Drawing.Point(3, 3);
            Grid_SVYSTRAT.MaxRowCount = 0;
            Grid_SVYSTRAT.Name = "Grid_SVYSTRAT";
            Grid_SVYSTRAT.Size = new System.Drawing.Size(347, 150);
            Grid_SVYSTRAT.TabIndex = 0;
            Grid_SVYSTRAT.Tag = "";
            Grid_SVYSTRAT.TagVelnotro = "SVYSTRAT";
            // 
            // panel1
            //
            panel1.Controls.Add((System.Windows.Forms.Control)CMBO_SINGLE);
            panel1.Controls.Add((System.Windows.Forms.Control)groupBox1);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(356, 3);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(273, 150);
            panel1.TabIndex = 1;
            // 
            // CMBO_SINGLE
            //
            this.CMBO_SINGLE.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            ((VelnoTro.Controls.InputContainer)(this.CMBO_SINGLE)).EditEnabled = true;
            ((VelnoTro.Controls.LabelledInputContainer)(this.CMBO_SINGLE)).InputWidth = 100;
            ((VelnoTro.Controls.LabelledInputContainer)(this.CMBO_SINGLE)).LabelHidden = false;
            ((System.Windows.Forms.Control)(this.CMBO_SINGLE)).Location = new System.Drawing.Point(0x3, 0x58);
            ((System.Windows.Forms.Control)(this.CMBO_SINGLE)).Name = "CMBO_SINGLE";
            ((System.Windows.Forms.Control)(this.CMBO_SINGLE)).Size = new System.Drawing.Size(0x10b, 20);
            ((VelnoTro.Controls.AbstractInputContainer)(this.CMBO_SINGLE)).StringValue = "MISS";
            ((System.Windows.Forms.Control)(this.CMBO_SINGLE)).TabIndex = 1;
            ((VelnoTro.Controls.AbstractInputContainer)(this.CMBO_SINGLE)).TagVelnotro = "CMBO_SNGLE";
            // 
            // SVY_Inputs
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(tableLayoutPanel1);
            this.Name = "SVY_Inputs";
            this.Size = new System.Drawing.Size(632, 291);
            this.groupBox1.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            FayPanel.ResumeLayout(false);
            FayLayoutPanel.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion

    }

}
