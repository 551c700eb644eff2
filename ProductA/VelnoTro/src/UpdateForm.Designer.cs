namespace VelnoTro
{
    partial class UpdateForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox exe_version_web;
        private System.Windows.Forms.TextBox exe_version_here;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Button updateAllBtn;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.ToolStripProgressBar DownloadProgressBar;
        private System.Windows.Forms.TextBox NBS_version_web;
        private System.Windows.Forms.TextBox NBS_version_here;
        private System.Windows.Forms.Label LBL_Installed;
        private System.Windows.Forms.Label LBL_Component;
        private System.Windows.Forms.Label LBL_Available;
        private System.Windows.Forms.Label LBL_NBS;
        private System.Windows.Forms.Label LBL_Interface;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.NBS_version_web = new System.Windows.Forms.TextBox();
            this.LBL_Available = new System.Windows.Forms.Label();
            this.exe_version_web = new System.Windows.Forms.TextBox();
            this.LBL_NBS = new System.Windows.Forms.Label();
            this.LBL_Installed = new System.Windows.Forms.Label();
            this.NBS_version_here = new System.Windows.Forms.TextBox();
            this.LBL_Component = new System.Windows.Forms.Label();
            this.LBL_Interface = new System.Windows.Forms.Label();
            this.exe_version_here = new System.Windows.Forms.TextBox();
            this.updateAllBtn = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.DownloadProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.cancelBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPicture)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LogoPicture
            // 
            this.LogoPicture.Location = new System.Drawing.Point(9, 12);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Location = new System.Drawing.Point(6, 104);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.groupBox1.Size = new System.Drawing.Size(652, 114);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Status of VelnoTro components";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.NBS_version_web, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.LBL_Available, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.exe_version_web, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.LBL_NBS, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.LBL_Installed, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.NBS_version_here, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.LBL_Component, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.LBL_Interface, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.exe_version_here, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 23);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(646, 88);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // NBS_version_web
            // 
            this.NBS_version_web.BackColor = System.Drawing.Color.White;
            this.NBS_version_web.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NBS_version_web.Location = new System.Drawing.Point(487, 66);
            this.NBS_version_web.Name = "NBS_version_web";
            this.NBS_version_web.ReadOnly = true;
            this.NBS_version_web.Size = new System.Drawing.Size(100, 13);
            this.NBS_version_web.TabIndex = 14;
            this.NBS_version_web.TabStop = false;
            this.NBS_version_web.Text = "0.0.0.0";
            // 
            // LBL_Available
            // 
            this.LBL_Available.AutoSize = true;
            this.LBL_Available.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.LBL_Available.Location = new System.Drawing.Point(487, 3);
            this.LBL_Available.Name = "LBL_Available";
            this.LBL_Available.Size = new System.Drawing.Size(59, 13);
            this.LBL_Available.TabIndex = 18;
            this.LBL_Available.Text = "Available";
            // 
            // exe_version_web
            // 
            this.exe_version_web.BackColor = System.Drawing.Color.White;
            this.exe_version_web.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.exe_version_web.Location = new System.Drawing.Point(487, 36);
            this.exe_version_web.Name = "exe_version_web";
            this.exe_version_web.ReadOnly = true;
            this.exe_version_web.Size = new System.Drawing.Size(100, 13);
            this.exe_version_web.TabIndex = 5;
            this.exe_version_web.TabStop = false;
            this.exe_version_web.Text = "0.0.0.0";
            // 
            // LBL_NBS
            // 
            this.LBL_NBS.AutoSize = true;
            this.LBL_NBS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.LBL_NBS.Location = new System.Drawing.Point(3, 66);
            this.LBL_NBS.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.LBL_NBS.Name = "LBL_NBS";
            this.LBL_NBS.Size = new System.Drawing.Size(111, 13);
            this.LBL_NBS.TabIndex = 20;
            this.LBL_NBS.Text = "Numerics By Stata";
            // 
            // LBL_Installed
            // 
            this.LBL_Installed.AutoSize = true;
            this.LBL_Installed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.LBL_Installed.Location = new System.Drawing.Point(326, 3);
            this.LBL_Installed.Name = "LBL_Installed";
            this.LBL_Installed.Size = new System.Drawing.Size(55, 13);
            this.LBL_Installed.TabIndex = 17;
            this.LBL_Installed.Text = "Installed";
            // 
            // NBS_version_here
            // 
            this.NBS_version_here.BackColor = System.Drawing.Color.White;
            this.NBS_version_here.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NBS_version_here.Location = new System.Drawing.Point(326, 66);
            this.NBS_version_here.Name = "NBS_version_here";
            this.NBS_version_here.ReadOnly = true;
            this.NBS_version_here.Size = new System.Drawing.Size(100, 13);
            this.NBS_version_here.TabIndex = 13;
            this.NBS_version_here.TabStop = false;
            this.NBS_version_here.Text = "0.0.0.0";
            // 
            // LBL_Component
            // 
            this.LBL_Component.AutoSize = true;
            this.LBL_Component.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.LBL_Component.Location = new System.Drawing.Point(3, 3);
            this.LBL_Component.Name = "LBL_Component";
            this.LBL_Component.Size = new System.Drawing.Size(70, 13);
            this.LBL_Component.TabIndex = 16;
            this.LBL_Component.Text = "Component";
            // 
            // LBL_Interface
            // 
            this.LBL_Interface.AutoSize = true;
            this.LBL_Interface.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.LBL_Interface.Location = new System.Drawing.Point(3, 36);
            this.LBL_Interface.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.LBL_Interface.Name = "LBL_Interface";
            this.LBL_Interface.Size = new System.Drawing.Size(123, 13);
            this.LBL_Interface.TabIndex = 19;
            this.LBL_Interface.Text = "Interface binary files";
            // 
            // exe_version_here
            // 
            this.exe_version_here.BackColor = System.Drawing.Color.White;
            this.exe_version_here.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.exe_version_here.Location = new System.Drawing.Point(326, 36);
            this.exe_version_here.Name = "exe_version_here";
            this.exe_version_here.ReadOnly = true;
            this.exe_version_here.Size = new System.Drawing.Size(100, 13);
            this.exe_version_here.TabIndex = 4;
            this.exe_version_here.TabStop = false;
            this.exe_version_here.Text = "0.0.0.0";
            // 
            // updateAllBtn
            // 
            this.updateAllBtn.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.updateAllBtn.Location = new System.Drawing.Point(452, 223);
            this.updateAllBtn.Name = "updateAllBtn";
            this.updateAllBtn.Size = new System.Drawing.Size(100, 23);
            this.updateAllBtn.TabIndex = 1;
            this.updateAllBtn.Text = "Update";
            this.updateAllBtn.UseVisualStyleBackColor = false;
            this.updateAllBtn.Click += new System.EventHandler(this.UpdateAllBtnClick);
            this.updateAllBtn.MouseEnter += new System.EventHandler(this.UpdateAllBtn_MouseEnter);
            this.updateAllBtn.MouseLeave += new System.EventHandler(this.UpdateAllBtn_MouseLeave);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.White;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DownloadProgressBar,
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 247);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(662, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // DownloadProgressBar
            // 
            this.DownloadProgressBar.Name = "DownloadProgressBar";
            this.DownloadProgressBar.Size = new System.Drawing.Size(300, 16);
            this.DownloadProgressBar.Visible = false;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(240, 17);
            this.toolStripStatusLabel1.Text = "* Internet connection is required for updates";
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(6, 73);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(652, 21);
            this.label1.TabIndex = 3;
            this.label1.Text = "Internet connection is not available";
            // 
            // cancelBtn
            // 
            this.cancelBtn.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(558, 223);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(100, 23);
            this.cancelBtn.TabIndex = 0;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Click += new System.EventHandler(this.CancelBtnClick);
            // 
            // UpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(662, 269);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.updateAllBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "VelnoTro Updates";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UpdateFormHelpRequested);
            this.Controls.SetChildIndex(this.updateAllBtn, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.cancelBtn, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.LogoPicture, 0);
            this.Controls.SetChildIndex(this.statusStrip1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.LogoPicture)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
