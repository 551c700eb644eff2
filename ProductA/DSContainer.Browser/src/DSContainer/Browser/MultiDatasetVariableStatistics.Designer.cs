namespace DSContainer.Browser
{
	using System.Windows.Forms;

	partial class MultiDatasetVariableStatistics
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
			if (disposing && (components != null)) {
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiDatasetVariableStatistics));
			this.gridStatistics = new System.Windows.Forms.DataGridView();
			this.status = new System.Windows.Forms.StatusStrip();
			this.spring = new System.Windows.Forms.ToolStripStatusLabel();
			this.filterLabel = new System.Windows.Forms.ToolStripStatusLabel();
			((System.ComponentModel.ISupportInitialize)(this.gridStatistics)).BeginInit();
			this.status.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridStatistics
			// 
			this.gridStatistics.AllowUserToAddRows = false;
			this.gridStatistics.AllowUserToDeleteRows = false;
			this.gridStatistics.AllowUserToResizeColumns = false;
			this.gridStatistics.AllowUserToResizeRows = false;
			this.gridStatistics.BackgroundColor = System.Drawing.Color.MintCream;
			this.gridStatistics.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.MintCream;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.gridStatistics.DefaultCellStyle = dataGridViewCellStyle1;
			this.gridStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridStatistics.Location = new System.Drawing.Point(0, 0);
			this.gridStatistics.MultiSelect = false;
			this.gridStatistics.Name = "gridStatistics";
			this.gridStatistics.ReadOnly = true;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.gridStatistics.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.gridStatistics.RowHeadersWidth = 200;
			this.gridStatistics.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.gridStatistics.RowTemplate.ReadOnly = true;
			this.gridStatistics.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.gridStatistics.ShowCellErrors = false;
			this.gridStatistics.ShowCellToolTips = false;
			this.gridStatistics.ShowEditingIcon = false;
			this.gridStatistics.ShowRowErrors = false;
			this.gridStatistics.Size = new System.Drawing.Size(352, 216);
			this.gridStatistics.TabIndex = 0;
			this.gridStatistics.ColumnHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridStatistics_ColumnHeaderMouseDoubleClick);
			this.gridStatistics.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.gridStatistics_RowPostPaint);
			this.gridStatistics.SelectionChanged += new System.EventHandler(this.gridStatistics_SelectionChanged);
			// 
			// status
			// 
			this.status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.spring,
            this.filterLabel});
			this.status.Location = new System.Drawing.Point(0, 194);
			this.status.Name = "status";
			this.status.Size = new System.Drawing.Size(352, 26);
			this.status.SizingGrip = false;
			this.status.TabIndex = 1;
			this.status.ShowItemToolTips = true;
			this.status.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
			// 
			// spring
			// 
			this.spring.Name = "spring";
			this.spring.Size = new System.Drawing.Size(279, 17);
			this.spring.Spring = true;
			// 
			// filterLabel
			// 
			this.filterLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.filterLabel.Name = "filterLabel";
			this.filterLabel.Padding = new System.Windows.Forms.Padding(2);
			this.filterLabel.Size = new System.Drawing.Size(85, 26);
			this.filterLabel.Text = "Filter: OFF";
			// 
			// MultiDatasetVariableStatistics
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(352, 216);
			this.Controls.Add(this.status);
			this.Controls.Add(this.gridStatistics);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "MultiDatasetVariableStatistics";
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "MultiDatasetVariableStatistics";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MultiDatasetVariableStatistics_FormClosed);
			this.Shown += new System.EventHandler(this.MultiDatasetVariableStatistics_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MultiDatasetVariableStatistics_KeyDown);
			this.Resize += new System.EventHandler(this.MultiDatasetVariableStatistics_Resize);
			((System.ComponentModel.ISupportInitialize)(this.gridStatistics)).EndInit();
			this.status.ResumeLayout(false);
			this.status.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private DataGridView gridStatistics;
		private StatusStrip status;
		private ToolStripStatusLabel spring;
		private ToolStripStatusLabel filterLabel;
	}
}
