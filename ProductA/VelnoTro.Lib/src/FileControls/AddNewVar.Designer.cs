namespace VelnoTro.Lib.FileControls
{
  partial class AddNewVar
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddNewVar));
      this.generate = new System.Windows.Forms.Button();
      this.cancel = new System.Windows.Forms.Button();
      this.status = new System.Windows.Forms.StatusStrip();
      this.progress = new System.Windows.Forms.ToolStripProgressBar();
      this.applyToAllDatasets = new System.Windows.Forms.CheckBox();
      this.expressionLabel = new System.Windows.Forms.Label();
      this.expression = new System.Windows.Forms.TextBox();
      this.varLabelLabel = new System.Windows.Forms.Label();
      this.varLabelValue = new System.Windows.Forms.TextBox();
      this.exampleLabel = new System.Windows.Forms.Label();
      this.status.SuspendLayout();
      this.SuspendLayout();
      // 
      // generate
      // 
      this.generate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.generate.Enabled = false;
      this.generate.Location = new System.Drawing.Point(384, 167);
      this.generate.Name = "generate";
      this.generate.Size = new System.Drawing.Size(102, 23);
      this.generate.TabIndex = 4;
      this.generate.Text = "Generate";
      this.generate.UseVisualStyleBackColor = true;
      this.generate.Click += new System.EventHandler(this.generate_Click);
      // 
      // cancel
      // 
      this.cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancel.Location = new System.Drawing.Point(492, 167);
      this.cancel.Name = "cancel";
      this.cancel.Size = new System.Drawing.Size(102, 23);
      this.cancel.TabIndex = 5;
      this.cancel.Text = "Cancel";
      this.cancel.UseVisualStyleBackColor = true;
      this.cancel.Click += new System.EventHandler(this.cancel_Click);
      // 
      // status
      // 
      this.status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progress});
      this.status.Location = new System.Drawing.Point(0, 201);
      this.status.Name = "status";
      this.status.Size = new System.Drawing.Size(618, 22);
      this.status.SizingGrip = false;
      this.status.TabIndex = 6;
      this.status.Text = "statusStrip1";
      // 
      // progress
      // 
      this.progress.AutoSize = false;
      this.progress.ForeColor = System.Drawing.Color.DarkBlue;
      this.progress.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
      this.progress.Name = "progress";
      this.progress.Size = new System.Drawing.Size(500, 18);
      this.progress.Step = 5;
      this.progress.Visible = false;
      // 
      // applyToAllDatasets
      // 
      this.applyToAllDatasets.AutoSize = true;
      this.applyToAllDatasets.Location = new System.Drawing.Point(384, 16);
      this.applyToAllDatasets.Name = "applyToAllDatasets";
      this.applyToAllDatasets.Size = new System.Drawing.Size(120, 17);
      this.applyToAllDatasets.TabIndex = 9;
      this.applyToAllDatasets.Text = "Apply to all datasets";
      this.applyToAllDatasets.UseVisualStyleBackColor = true;
      // 
      // expressionLabel
      // 
      this.expressionLabel.Location = new System.Drawing.Point(12, 17);
      this.expressionLabel.Name = "expressionLabel";
      this.expressionLabel.Size = new System.Drawing.Size(111, 13);
      this.expressionLabel.TabIndex = 8;
      this.expressionLabel.Text = "Expression:";
      this.expressionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // expression
      // 
      this.expression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.expression.Location = new System.Drawing.Point(129, 14);
      this.expression.Name = "expression";
      this.expression.Size = new System.Drawing.Size(246, 20);
      this.expression.TabIndex = 7;
      this.expression.TextChanged += new System.EventHandler(this.expression_TextChanged);
      this.expression.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxes_KeyDown);
      // 
      // varLabelLabel
      // 
      this.varLabelLabel.Location = new System.Drawing.Point(12, 131);
      this.varLabelLabel.Name = "varLabelLabel";
      this.varLabelLabel.Size = new System.Drawing.Size(111, 13);
      this.varLabelLabel.TabIndex = 17;
      this.varLabelLabel.Text = "Label:";
      this.varLabelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // varLabelValue
      // 
      this.varLabelValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.varLabelValue.Location = new System.Drawing.Point(129, 128);
      this.varLabelValue.Name = "varLabelValue";
      this.varLabelValue.Size = new System.Drawing.Size(465, 20);
      this.varLabelValue.TabIndex = 16;
      this.varLabelValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxes_KeyDown);
      // 
      // exampleLabel
      // 
      this.exampleLabel.AutoSize = true;
      this.exampleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.exampleLabel.Location = new System.Drawing.Point(126, 41);
      this.exampleLabel.Name = "exampleLabel";
      this.exampleLabel.Size = new System.Drawing.Size(123, 65);
      this.exampleLabel.TabIndex = 18;
      this.exampleLabel.Text = "Expression examples:\r\n    s = 'String'\r\n    x = mpg + 10\r\n    y = 123\r\n    z = foreign if mpg = 19";
      // 
      // AddNewVar
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(618, 223);
      this.Controls.Add(this.exampleLabel);
      this.Controls.Add(this.varLabelLabel);
      this.Controls.Add(this.varLabelValue);
      this.Controls.Add(this.applyToAllDatasets);
      this.Controls.Add(this.expressionLabel);
      this.Controls.Add(this.expression);
      this.Controls.Add(this.status);
      this.Controls.Add(this.cancel);
      this.Controls.Add(this.generate);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.Name = "AddNewVar";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "AddNewVar";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.form_FormClosing);
      this.Shown += new System.EventHandler(this.form_Shown);
      this.RightToLeftChanged += new System.EventHandler(this.form_RightToLeftChanged);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.form_KeyDown);
      this.status.ResumeLayout(false);
      this.status.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Button generate;
    private System.Windows.Forms.Button cancel;
    private System.Windows.Forms.StatusStrip status;
    private System.Windows.Forms.ToolStripProgressBar progress;
    private System.Windows.Forms.CheckBox applyToAllDatasets;
    private System.Windows.Forms.Label expressionLabel;
    private System.Windows.Forms.TextBox expression;
    private System.Windows.Forms.Label varLabelLabel;
    private System.Windows.Forms.TextBox varLabelValue;
    private System.Windows.Forms.Label exampleLabel;
  }
}
