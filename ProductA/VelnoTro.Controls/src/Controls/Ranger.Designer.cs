namespace VelnoTro.Controls
{
    partial class Ranger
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.grid = new System.Windows.Forms.DataGridView();
            this.sizerLabel = new System.Windows.Forms.Label();
            this.gridSizer = new System.Windows.Forms.NumericUpDown();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridSizer)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.Controls.Add(this.grid, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.sizerLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gridSizer, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(472, 383);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // grid
            // 
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tableLayoutPanel1.SetColumnSpan(this.grid, 2);
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(3, 26);
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(466, 354);
            this.grid.TabIndex = 0;
            // 
            // sizerLabel
            // 
            this.sizerLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.sizerLabel.AutoSize = true;
            this.sizerLabel.Location = new System.Drawing.Point(3, 5);
            this.sizerLabel.Name = "sizerLabel";
            this.sizerLabel.Size = new System.Drawing.Size(25, 13);
            this.sizerLabel.TabIndex = 1;
            this.sizerLabel.Text = "size";
            // 
            // gridSizer
            // 
            this.gridSizer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSizer.Location = new System.Drawing.Point(415, 3);
            this.gridSizer.Name = "gridSizer";
            this.gridSizer.Size = new System.Drawing.Size(54, 20);
            this.gridSizer.TabIndex = 2;
            this.gridSizer.ValueChanged += new System.EventHandler(this.RowCountChanged);
            // 
            // Ranger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "Ranger";
            this.Size = new System.Drawing.Size(472, 383);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridSizer)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.Label sizerLabel;
        private System.Windows.Forms.NumericUpDown gridSizer;
    }
}
