namespace DSContainer.Browser
{
    partial class VariableStatistics
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VariableStatistics));
            this.layoutPanelVariableStatistics = new System.Windows.Forms.TableLayoutPanel();
            this.gbValueLabels = new System.Windows.Forms.GroupBox();
            this.gridValueLabels = new System.Windows.Forms.DataGridView();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Label = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbParameters = new System.Windows.Forms.GroupBox();
            this.layoutPanelParameters = new System.Windows.Forms.TableLayoutPanel();
            this.lblValueLabelsNameValue = new System.Windows.Forms.Label();
            this.lblValueLabelsNameLabel = new System.Windows.Forms.Label();
            this.lblStandardDeviationLabel = new System.Windows.Forms.Label();
            this.varLabelValue = new System.Windows.Forms.Label();
            this.lblTypeLabel = new System.Windows.Forms.Label();
            this.lblTypeValue = new System.Windows.Forms.Label();
            this.lblFormatLabel = new System.Windows.Forms.Label();
            this.lblFormatValue = new System.Windows.Forms.Label();
            this.lblUniquesLabel = new System.Windows.Forms.Label();
            this.lblUniqsValue = new System.Windows.Forms.Label();
            this.lblMissingsLabel = new System.Windows.Forms.Label();
            this.lblMissingsValue = new System.Windows.Forms.Label();
            this.lblNonMissingsLabel = new System.Windows.Forms.Label();
            this.lblNonMissingsValue = new System.Windows.Forms.Label();
            this.lblMinLabel = new System.Windows.Forms.Label();
            this.lblMinValue = new System.Windows.Forms.Label();
            this.lblMaxLabel = new System.Windows.Forms.Label();
            this.lblMaxValue = new System.Windows.Forms.Label();
            this.lblMeanLabel = new System.Windows.Forms.Label();
            this.lblMeanValue = new System.Windows.Forms.Label();
            this.lblVarLabelLabel = new System.Windows.Forms.Label();
            this.lblStandardDeviationValue = new System.Windows.Forms.Label();
            this.panelSeparator = new System.Windows.Forms.GroupBox();
            this.status = new System.Windows.Forms.StatusStrip();
            this.spring = new System.Windows.Forms.ToolStripStatusLabel();
            this.filterLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.layoutPanelVariableStatistics.SuspendLayout();
            this.gbValueLabels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridValueLabels)).BeginInit();
            this.gbParameters.SuspendLayout();
            this.layoutPanelParameters.SuspendLayout();
            this.status.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutPanelVariableStatistics
            // 
            this.layoutPanelVariableStatistics.ColumnCount = 2;
            this.layoutPanelVariableStatistics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.layoutPanelVariableStatistics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.layoutPanelVariableStatistics.Controls.Add(this.gbValueLabels, 1, 0);
            this.layoutPanelVariableStatistics.Controls.Add(this.gbParameters, 0, 0);
            this.layoutPanelVariableStatistics.Dock = System.Windows.Forms.DockStyle.Top;
            this.layoutPanelVariableStatistics.Location = new System.Drawing.Point(0, 0);
            this.layoutPanelVariableStatistics.Name = "layoutPanelVariableStatistics";
            this.layoutPanelVariableStatistics.RowCount = 1;
            this.layoutPanelVariableStatistics.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPanelVariableStatistics.Size = new System.Drawing.Size(794, 322);
            this.layoutPanelVariableStatistics.TabIndex = 0;
            // 
            // gbValueLabels
            // 
            this.gbValueLabels.Controls.Add(this.gridValueLabels);
            this.gbValueLabels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbValueLabels.Location = new System.Drawing.Point(439, 3);
            this.gbValueLabels.Name = "gbValueLabels";
            this.gbValueLabels.Size = new System.Drawing.Size(352, 316);
            this.gbValueLabels.TabIndex = 1;
            this.gbValueLabels.TabStop = false;
            this.gbValueLabels.Text = "Value Labels";
            // 
            // gridValueLabels
            // 
            this.gridValueLabels.AllowUserToAddRows = false;
            this.gridValueLabels.AllowUserToDeleteRows = false;
            this.gridValueLabels.AllowUserToResizeRows = false;
            this.gridValueLabels.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridValueLabels.BackgroundColor = System.Drawing.Color.MintCream;
            this.gridValueLabels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridValueLabels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Value,
            this.Label});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.MintCream;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridValueLabels.DefaultCellStyle = dataGridViewCellStyle1;
            this.gridValueLabels.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gridValueLabels.Location = new System.Drawing.Point(3, 16);
            this.gridValueLabels.MultiSelect = false;
            this.gridValueLabels.Name = "gridValueLabels";
            this.gridValueLabels.ReadOnly = true;
            this.gridValueLabels.RowHeadersVisible = false;
            this.gridValueLabels.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.gridValueLabels.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridValueLabels.Size = new System.Drawing.Size(346, 297);
            this.gridValueLabels.TabIndex = 0;
            this.gridValueLabels.VirtualMode = true;
            this.gridValueLabels.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.gridValueLabels_CellValueNeeded);
            // 
            // Value
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Value.DefaultCellStyle = dataGridViewCellStyle2;
            this.Value.FillWeight = 25.38071F;
            this.Value.HeaderText = "Value";
            this.Value.Name = "Value";
            this.Value.ReadOnly = true;
            // 
            // Label
            // 
            this.Label.FillWeight = 74.61929F;
            this.Label.HeaderText = "Label";
            this.Label.Name = "Label";
            this.Label.ReadOnly = true;
            // 
            // gbParameters
            // 
            this.gbParameters.Controls.Add(this.layoutPanelParameters);
            this.gbParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbParameters.Location = new System.Drawing.Point(3, 3);
            this.gbParameters.Name = "gbParameters";
            this.gbParameters.Size = new System.Drawing.Size(430, 316);
            this.gbParameters.TabIndex = 2;
            this.gbParameters.TabStop = false;
            this.gbParameters.Text = "Variable name";
            // 
            // layoutPanelParameters
            // 
            this.layoutPanelParameters.ColumnCount = 2;
            this.layoutPanelParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 76.73267F));
            this.layoutPanelParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23.26733F));
            this.layoutPanelParameters.Controls.Add(this.lblValueLabelsNameValue, 1, 9);
            this.layoutPanelParameters.Controls.Add(this.lblValueLabelsNameLabel, 0, 9);
            this.layoutPanelParameters.Controls.Add(this.lblStandardDeviationLabel, 0, 6);
            this.layoutPanelParameters.Controls.Add(this.varLabelValue, 1, 8);
            this.layoutPanelParameters.Controls.Add(this.lblTypeLabel, 0, 10);
            this.layoutPanelParameters.Controls.Add(this.lblTypeValue, 1, 10);
            this.layoutPanelParameters.Controls.Add(this.lblFormatLabel, 0, 11);
            this.layoutPanelParameters.Controls.Add(this.lblFormatValue, 1, 11);
            this.layoutPanelParameters.Controls.Add(this.lblUniquesLabel, 0, 0);
            this.layoutPanelParameters.Controls.Add(this.lblUniqsValue, 1, 0);
            this.layoutPanelParameters.Controls.Add(this.lblMissingsLabel, 0, 1);
            this.layoutPanelParameters.Controls.Add(this.lblMissingsValue, 1, 1);
            this.layoutPanelParameters.Controls.Add(this.lblNonMissingsLabel, 0, 2);
            this.layoutPanelParameters.Controls.Add(this.lblNonMissingsValue, 1, 2);
            this.layoutPanelParameters.Controls.Add(this.lblMinLabel, 0, 3);
            this.layoutPanelParameters.Controls.Add(this.lblMinValue, 1, 3);
            this.layoutPanelParameters.Controls.Add(this.lblMaxLabel, 0, 4);
            this.layoutPanelParameters.Controls.Add(this.lblMaxValue, 1, 4);
            this.layoutPanelParameters.Controls.Add(this.lblMeanLabel, 0, 5);
            this.layoutPanelParameters.Controls.Add(this.lblMeanValue, 1, 5);
            this.layoutPanelParameters.Controls.Add(this.lblVarLabelLabel, 0, 8);
            this.layoutPanelParameters.Controls.Add(this.lblStandardDeviationValue, 1, 6);
            this.layoutPanelParameters.Controls.Add(this.panelSeparator, 0, 7);
            this.layoutPanelParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutPanelParameters.Location = new System.Drawing.Point(3, 16);
            this.layoutPanelParameters.Name = "layoutPanelParameters";
            this.layoutPanelParameters.RowCount = 12;
            this.layoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.layoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.layoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.layoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.layoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.layoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.layoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.layoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.layoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.layoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.layoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.layoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.layoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.layoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.layoutPanelParameters.Size = new System.Drawing.Size(424, 297);
            this.layoutPanelParameters.TabIndex = 1;
            // 
            // lblValueLabelsNameValue
            // 
            this.lblValueLabelsNameValue.AutoEllipsis = true;
            this.lblValueLabelsNameValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblValueLabelsNameValue.Location = new System.Drawing.Point(328, 216);
            this.lblValueLabelsNameValue.Name = "lblValueLabelsNameValue";
            this.lblValueLabelsNameValue.Size = new System.Drawing.Size(93, 26);
            this.lblValueLabelsNameValue.TabIndex = 22;
            this.lblValueLabelsNameValue.Text = "Schema name 0123456789 0123456789";
            this.lblValueLabelsNameValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblValueLabelsNameLabel
            // 
            this.lblValueLabelsNameLabel.AutoSize = true;
            this.lblValueLabelsNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblValueLabelsNameLabel.Location = new System.Drawing.Point(3, 216);
            this.lblValueLabelsNameLabel.Name = "lblValueLabelsNameLabel";
            this.lblValueLabelsNameLabel.Size = new System.Drawing.Size(319, 26);
            this.lblValueLabelsNameLabel.TabIndex = 21;
            this.lblValueLabelsNameLabel.Text = "Name:";
            this.lblValueLabelsNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblStandardDeviationLabel
            // 
            this.lblStandardDeviationLabel.AutoSize = true;
            this.lblStandardDeviationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStandardDeviationLabel.Location = new System.Drawing.Point(3, 156);
            this.lblStandardDeviationLabel.Name = "lblStandardDeviationLabel";
            this.lblStandardDeviationLabel.Size = new System.Drawing.Size(319, 26);
            this.lblStandardDeviationLabel.TabIndex = 20;
            this.lblStandardDeviationLabel.Text = "Standard Deviation:";
            this.lblStandardDeviationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // varLabelValue
            // 
            this.varLabelValue.AutoEllipsis = true;
            this.varLabelValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.varLabelValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.varLabelValue.Location = new System.Drawing.Point(328, 190);
            this.varLabelValue.Name = "varLabelValue";
            this.varLabelValue.Size = new System.Drawing.Size(93, 26);
            this.varLabelValue.TabIndex = 19;
            this.varLabelValue.Text = "0123456789012345678901234567890123456789012345678901234567890123456789";
            this.varLabelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTypeLabel
            // 
            this.lblTypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTypeLabel.Location = new System.Drawing.Point(3, 242);
            this.lblTypeLabel.Name = "lblTypeLabel";
            this.lblTypeLabel.Size = new System.Drawing.Size(319, 26);
            this.lblTypeLabel.TabIndex = 0;
            this.lblTypeLabel.Text = "Type:";
            this.lblTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTypeValue
            // 
            this.lblTypeValue.AutoSize = true;
            this.lblTypeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTypeValue.Location = new System.Drawing.Point(328, 242);
            this.lblTypeValue.Name = "lblTypeValue";
            this.lblTypeValue.Size = new System.Drawing.Size(93, 26);
            this.lblTypeValue.TabIndex = 1;
            this.lblTypeValue.Text = "numeric (double)";
            this.lblTypeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFormatLabel
            // 
            this.lblFormatLabel.AutoSize = true;
            this.lblFormatLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFormatLabel.Location = new System.Drawing.Point(3, 268);
            this.lblFormatLabel.Name = "lblFormatLabel";
            this.lblFormatLabel.Size = new System.Drawing.Size(319, 29);
            this.lblFormatLabel.TabIndex = 18;
            this.lblFormatLabel.Text = "Format:";
            this.lblFormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFormatValue
            // 
            this.lblFormatValue.AutoSize = true;
            this.lblFormatValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFormatValue.Location = new System.Drawing.Point(328, 268);
            this.lblFormatValue.Name = "lblFormatValue";
            this.lblFormatValue.Size = new System.Drawing.Size(93, 29);
            this.lblFormatValue.TabIndex = 17;
            this.lblFormatValue.Text = "label10";
            this.lblFormatValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUniquesLabel
            // 
            this.lblUniquesLabel.AutoSize = true;
            this.lblUniquesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUniquesLabel.Location = new System.Drawing.Point(3, 0);
            this.lblUniquesLabel.Name = "lblUniquesLabel";
            this.lblUniquesLabel.Size = new System.Drawing.Size(319, 26);
            this.lblUniquesLabel.TabIndex = 6;
            this.lblUniquesLabel.Text = "Number of Uniques:";
            this.lblUniquesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblUniqsValue
            // 
            this.lblUniqsValue.AutoSize = true;
            this.lblUniqsValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUniqsValue.Location = new System.Drawing.Point(328, 0);
            this.lblUniqsValue.Name = "lblUniqsValue";
            this.lblUniqsValue.Size = new System.Drawing.Size(93, 26);
            this.lblUniqsValue.TabIndex = 7;
            this.lblUniqsValue.Text = "label6";
            this.lblUniqsValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMissingsLabel
            // 
            this.lblMissingsLabel.AutoSize = true;
            this.lblMissingsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMissingsLabel.Location = new System.Drawing.Point(3, 26);
            this.lblMissingsLabel.Name = "lblMissingsLabel";
            this.lblMissingsLabel.Size = new System.Drawing.Size(319, 26);
            this.lblMissingsLabel.TabIndex = 8;
            this.lblMissingsLabel.Text = "Number of Missings:";
            this.lblMissingsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMissingsValue
            // 
            this.lblMissingsValue.AutoSize = true;
            this.lblMissingsValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMissingsValue.Location = new System.Drawing.Point(328, 26);
            this.lblMissingsValue.Name = "lblMissingsValue";
            this.lblMissingsValue.Size = new System.Drawing.Size(93, 26);
            this.lblMissingsValue.TabIndex = 9;
            this.lblMissingsValue.Text = "label7";
            this.lblMissingsValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNonMissingsLabel
            // 
            this.lblNonMissingsLabel.AutoSize = true;
            this.lblNonMissingsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNonMissingsLabel.Location = new System.Drawing.Point(3, 52);
            this.lblNonMissingsLabel.Name = "lblNonMissingsLabel";
            this.lblNonMissingsLabel.Size = new System.Drawing.Size(319, 26);
            this.lblNonMissingsLabel.TabIndex = 10;
            this.lblNonMissingsLabel.Text = "Number of Non-Missings:";
            this.lblNonMissingsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblNonMissingsValue
            // 
            this.lblNonMissingsValue.AutoSize = true;
            this.lblNonMissingsValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNonMissingsValue.Location = new System.Drawing.Point(328, 52);
            this.lblNonMissingsValue.Name = "lblNonMissingsValue";
            this.lblNonMissingsValue.Size = new System.Drawing.Size(93, 26);
            this.lblNonMissingsValue.TabIndex = 12;
            this.lblNonMissingsValue.Text = "label9";
            this.lblNonMissingsValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMinLabel
            // 
            this.lblMinLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMinLabel.Location = new System.Drawing.Point(3, 78);
            this.lblMinLabel.Name = "lblMinLabel";
            this.lblMinLabel.Size = new System.Drawing.Size(319, 26);
            this.lblMinLabel.TabIndex = 2;
            this.lblMinLabel.Text = "Minimum:";
            this.lblMinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMinValue
            // 
            this.lblMinValue.AutoSize = true;
            this.lblMinValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMinValue.Location = new System.Drawing.Point(328, 78);
            this.lblMinValue.Name = "lblMinValue";
            this.lblMinValue.Size = new System.Drawing.Size(93, 26);
            this.lblMinValue.TabIndex = 3;
            this.lblMinValue.Text = "label4";
            this.lblMinValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMaxLabel
            // 
            this.lblMaxLabel.AutoSize = true;
            this.lblMaxLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMaxLabel.Location = new System.Drawing.Point(3, 104);
            this.lblMaxLabel.Name = "lblMaxLabel";
            this.lblMaxLabel.Size = new System.Drawing.Size(319, 26);
            this.lblMaxLabel.TabIndex = 4;
            this.lblMaxLabel.Text = "Maximum:";
            this.lblMaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMaxValue
            // 
            this.lblMaxValue.AutoSize = true;
            this.lblMaxValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMaxValue.Location = new System.Drawing.Point(328, 104);
            this.lblMaxValue.Name = "lblMaxValue";
            this.lblMaxValue.Size = new System.Drawing.Size(93, 26);
            this.lblMaxValue.TabIndex = 5;
            this.lblMaxValue.Text = "label5";
            this.lblMaxValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMeanLabel
            // 
            this.lblMeanLabel.AutoSize = true;
            this.lblMeanLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMeanLabel.Location = new System.Drawing.Point(3, 130);
            this.lblMeanLabel.Name = "lblMeanLabel";
            this.lblMeanLabel.Size = new System.Drawing.Size(319, 26);
            this.lblMeanLabel.TabIndex = 11;
            this.lblMeanLabel.Text = "Mean:";
            this.lblMeanLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMeanValue
            // 
            this.lblMeanValue.AutoSize = true;
            this.lblMeanValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMeanValue.Location = new System.Drawing.Point(328, 130);
            this.lblMeanValue.Name = "lblMeanValue";
            this.lblMeanValue.Size = new System.Drawing.Size(93, 26);
            this.lblMeanValue.TabIndex = 13;
            this.lblMeanValue.Text = "label9";
            this.lblMeanValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblVarLabelLabel
            // 
            this.lblVarLabelLabel.AutoSize = true;
            this.lblVarLabelLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblVarLabelLabel.Location = new System.Drawing.Point(3, 190);
            this.lblVarLabelLabel.Name = "lblVarLabelLabel";
            this.lblVarLabelLabel.Size = new System.Drawing.Size(319, 26);
            this.lblVarLabelLabel.TabIndex = 14;
            this.lblVarLabelLabel.Text = "Label:";
            this.lblVarLabelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblStandardDeviationValue
            // 
            this.lblStandardDeviationValue.AutoSize = true;
            this.lblStandardDeviationValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStandardDeviationValue.Location = new System.Drawing.Point(328, 156);
            this.lblStandardDeviationValue.Name = "lblStandardDeviationValue";
            this.lblStandardDeviationValue.Size = new System.Drawing.Size(93, 26);
            this.lblStandardDeviationValue.TabIndex = 15;
            this.lblStandardDeviationValue.Text = "label10";
            this.lblStandardDeviationValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelSeparator
            // 
            this.layoutPanelParameters.SetColumnSpan(this.panelSeparator, 2);
            this.panelSeparator.Location = new System.Drawing.Point(3, 185);
            this.panelSeparator.Name = "panelSeparator";
            this.panelSeparator.Size = new System.Drawing.Size(418, 2);
            this.panelSeparator.TabIndex = 24;
            this.panelSeparator.TabStop = false;
            // 
            // status
            // 
            this.status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.spring,
            this.filterLabel});
            this.status.Location = new System.Drawing.Point(0, 324);
            this.status.Name = "status";
            this.status.ShowItemToolTips = true;
            this.status.Size = new System.Drawing.Size(794, 26);
            this.status.SizingGrip = false;
            this.status.TabIndex = 1;
            this.status.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            // 
            // spring
            // 
            this.spring.AutoSize = false;
            this.spring.Size = new System.Drawing.Size(663, 26);
            this.spring.Spring = true;
            // 
            // filterLabel
            // 
            this.filterLabel.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.filterLabel.Name = "filterLabel";
            this.filterLabel.Padding = new System.Windows.Forms.Padding(2);
            this.filterLabel.Size = new System.Drawing.Size(85, 26);
            this.filterLabel.Text = "filterLabel";
            // 
            // VariableStatistics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(794, 355);
            this.Controls.Add(this.status);
            this.Controls.Add(this.layoutPanelVariableStatistics);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "VariableStatistics";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Variable Statistics";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VariableStatistics_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VariableStatistics_KeyDown);
            this.Resize += new System.EventHandler(this.VariableStatistics_Resize);
            this.layoutPanelVariableStatistics.ResumeLayout(false);
            this.gbValueLabels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridValueLabels)).EndInit();
            this.gbParameters.ResumeLayout(false);
            this.layoutPanelParameters.ResumeLayout(false);
            this.layoutPanelParameters.PerformLayout();
            this.status.ResumeLayout(false);
            this.status.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel layoutPanelVariableStatistics;
        private System.Windows.Forms.GroupBox gbValueLabels;
        private System.Windows.Forms.DataGridView gridValueLabels;
        private System.Windows.Forms.GroupBox gbParameters;
        private System.Windows.Forms.TableLayoutPanel layoutPanelParameters;
        private System.Windows.Forms.Label lblTypeLabel;
        private System.Windows.Forms.Label lblTypeValue;
        private System.Windows.Forms.Label lblMinLabel;
        private System.Windows.Forms.Label lblMinValue;
        private System.Windows.Forms.Label lblMaxLabel;
        private System.Windows.Forms.Label lblMaxValue;
        private System.Windows.Forms.Label lblUniquesLabel;
        private System.Windows.Forms.Label lblUniqsValue;
        private System.Windows.Forms.Label lblMissingsLabel;
        private System.Windows.Forms.Label lblMissingsValue;
        private System.Windows.Forms.Label lblNonMissingsLabel;
        private System.Windows.Forms.Label lblNonMissingsValue;
        private System.Windows.Forms.Label lblMeanLabel;
        private System.Windows.Forms.Label lblMeanValue;
        private System.Windows.Forms.Label lblVarLabelLabel;
        private System.Windows.Forms.Label lblStandardDeviationValue;
        private System.Windows.Forms.Label lblFormatLabel;
        private System.Windows.Forms.Label lblFormatValue;
        private System.Windows.Forms.Label varLabelValue;
        private System.Windows.Forms.Label lblStandardDeviationLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn Value;
        private System.Windows.Forms.DataGridViewTextBoxColumn Label;
        private System.Windows.Forms.Label lblValueLabelsNameValue;
        private System.Windows.Forms.Label lblValueLabelsNameLabel;
        private System.Windows.Forms.GroupBox panelSeparator;
        private System.Windows.Forms.StatusStrip status;
        private System.Windows.Forms.ToolStripStatusLabel spring;
        private System.Windows.Forms.ToolStripStatusLabel filterLabel;
    }
}
