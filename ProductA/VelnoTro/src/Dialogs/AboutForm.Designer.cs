namespace VelnoTro.Dialogs
{
    partial class AboutForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.VelnotroDescriptionTB = new System.Windows.Forms.TextBox();
            this.headerTextBox = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.modulesListBox = new System.Windows.Forms.ListBox();
            this.DevBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.portraitBox1 = new VelnoTro.Core.BasicControls.PortraitBox();
            this.portraitBox6 = new VelnoTro.Core.BasicControls.PortraitBox();
            this.portraitBox4 = new VelnoTro.Core.BasicControls.PortraitBox();
            this.portraitBox3 = new VelnoTro.Core.BasicControls.PortraitBox();
            this.portraitBox5 = new VelnoTro.Core.BasicControls.PortraitBox();
            this.portraitBox2 = new VelnoTro.Core.BasicControls.PortraitBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.DescriptionTB = new System.Windows.Forms.TextBox();
            this.LicenseBtn = new System.Windows.Forms.Button();
            this.WebBtn = new System.Windows.Forms.Button();
            this.MainPanel = new System.Windows.Forms.Panel();
            this.NumericsGB = new System.Windows.Forms.GroupBox();
            this.NumericsDescriptionTB = new System.Windows.Forms.TextBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.ModulesPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.MainBtn = new System.Windows.Forms.Button();
            this.ModulesBtn = new System.Windows.Forms.Button();
            this.LicensePanel = new System.Windows.Forms.Panel();
            this.LicenseBox = new System.Windows.Forms.TextBox();
            this.NBSVersionInfoLink = new System.Windows.Forms.LinkLabel();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.DevBox.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.MainPanel.SuspendLayout();
            this.NumericsGB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.ModulesPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.LicensePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.VelnotroDescriptionTB);
            this.groupBox1.Controls.Add(this.headerTextBox);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Location = new System.Drawing.Point(6, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(564, 261);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "VelnoTro";
            // 
            // VelnotroDescriptionTB
            // 
            this.VelnotroDescriptionTB.BackColor = System.Drawing.Color.White;
            this.VelnotroDescriptionTB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.VelnotroDescriptionTB.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.VelnotroDescriptionTB.Location = new System.Drawing.Point(3, 82);
            this.VelnotroDescriptionTB.Multiline = true;
            this.VelnotroDescriptionTB.Name = "VelnotroDescriptionTB";
            this.VelnotroDescriptionTB.ReadOnly = true;
            this.VelnotroDescriptionTB.Size = new System.Drawing.Size(558, 176);
            this.VelnotroDescriptionTB.TabIndex = 11;
            this.VelnotroDescriptionTB.Text = resources.GetString("VelnotroDescriptionTB.Text");
            // 
            // headerTextBox
            // 
            this.headerTextBox.BackColor = System.Drawing.Color.White;
            this.headerTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.headerTextBox.Location = new System.Drawing.Point(207, 22);
            this.headerTextBox.Multiline = true;
            this.headerTextBox.Name = "headerTextBox";
            this.headerTextBox.ReadOnly = true;
            this.headerTextBox.Size = new System.Drawing.Size(10, 44);
            this.headerTextBox.TabIndex = 2;
            this.headerTextBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.HeaderTextBoxMouseDoubleClick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Image = global::VelnoTro.Properties.Resources.velnotro_logo_RGB_175_f;
            this.pictureBox1.Location = new System.Drawing.Point(16, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(175, 47);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.PictureBox1Click);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.White;
            this.groupBox2.Controls.Add(this.modulesListBox);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(158, 288);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Modules";
            // 
            // modulesListBox
            // 
            this.modulesListBox.BackColor = System.Drawing.Color.White;
            this.modulesListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.modulesListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modulesListBox.FormattingEnabled = true;
            this.modulesListBox.Items.AddRange(new object[] {
            "Poverty",
            "Labor",
            "Gender",
            "Social Protection",
            "Education",
            "Inequality",
            "Health",
            "Proxy Means Testing",
            "God Father"});
            this.modulesListBox.Location = new System.Drawing.Point(3, 16);
            this.modulesListBox.Name = "modulesListBox";
            this.modulesListBox.Size = new System.Drawing.Size(152, 269);
            this.modulesListBox.TabIndex = 0;
            this.modulesListBox.SelectedIndexChanged += new System.EventHandler(this.ModulesListBoxSelectedIndexChanged);
            // 
            // DevBox
            // 
            this.DevBox.BackColor = System.Drawing.Color.White;
            this.DevBox.Controls.Add(this.tableLayoutPanel2);
            this.DevBox.Location = new System.Drawing.Point(167, 3);
            this.DevBox.Name = "DevBox";
            this.DevBox.Size = new System.Drawing.Size(394, 288);
            this.DevBox.TabIndex = 4;
            this.DevBox.TabStop = false;
            this.DevBox.Text = "Developers";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 132F));
            this.tableLayoutPanel2.Controls.Add(this.portraitBox1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.portraitBox6, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.portraitBox4, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.portraitBox3, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.portraitBox5, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.portraitBox2, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(388, 269);
            this.tableLayoutPanel2.TabIndex = 18;
            // 
            // portraitBox1
            // 
            this.portraitBox1.BackColor = System.Drawing.Color.White;
            this.portraitBox1.Location = new System.Drawing.Point(3, 3);
            this.portraitBox1.Name = "portraitBox1";
            this.portraitBox1.PersonAffiliation = "ELTAREN-PO";
            this.portraitBox1.PersonName = "Jane Doe";
            this.portraitBox1.Size = new System.Drawing.Size(122, 124);
            this.portraitBox1.TabIndex = 12;
            // 
            // portraitBox6
            // 
            this.portraitBox6.BackColor = System.Drawing.Color.White;
            this.portraitBox6.Location = new System.Drawing.Point(259, 133);
            this.portraitBox6.Name = "portraitBox6";
            this.portraitBox6.PersonAffiliation = "ELTAREN-PO";
            this.portraitBox6.PersonName = "Jane Doe";
            this.portraitBox6.Size = new System.Drawing.Size(126, 130);
            this.portraitBox6.TabIndex = 17;
            // 
            // portraitBox4
            // 
            this.portraitBox4.BackColor = System.Drawing.Color.White;
            this.portraitBox4.Location = new System.Drawing.Point(3, 133);
            this.portraitBox4.Name = "portraitBox4";
            this.portraitBox4.PersonAffiliation = "ELTAREN-PO";
            this.portraitBox4.PersonName = "Jane Doe";
            this.portraitBox4.Size = new System.Drawing.Size(122, 130);
            this.portraitBox4.TabIndex = 15;
            // 
            // portraitBox3
            // 
            this.portraitBox3.BackColor = System.Drawing.Color.White;
            this.portraitBox3.Location = new System.Drawing.Point(259, 3);
            this.portraitBox3.Name = "portraitBox3";
            this.portraitBox3.PersonAffiliation = "ELTAREN-PO";
            this.portraitBox3.PersonName = "Jane Doe";
            this.portraitBox3.Size = new System.Drawing.Size(126, 124);
            this.portraitBox3.TabIndex = 14;
            // 
            // portraitBox5
            // 
            this.portraitBox5.BackColor = System.Drawing.Color.White;
            this.portraitBox5.Location = new System.Drawing.Point(131, 133);
            this.portraitBox5.Name = "portraitBox5";
            this.portraitBox5.PersonAffiliation = "ELTAREN-PO";
            this.portraitBox5.PersonName = "Jane Doe";
            this.portraitBox5.Size = new System.Drawing.Size(122, 130);
            this.portraitBox5.TabIndex = 16;
            // 
            // portraitBox2
            // 
            this.portraitBox2.BackColor = System.Drawing.Color.White;
            this.portraitBox2.Location = new System.Drawing.Point(131, 3);
            this.portraitBox2.Name = "portraitBox2";
            this.portraitBox2.PersonAffiliation = "ELTAREN-PO";
            this.portraitBox2.PersonName = "Jane Doe";
            this.portraitBox2.Size = new System.Drawing.Size(122, 124);
            this.portraitBox2.TabIndex = 13;
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.White;
            this.groupBox3.Controls.Add(this.DescriptionTB);
            this.groupBox3.Location = new System.Drawing.Point(10, 307);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(559, 125);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Description";
            // 
            // DescriptionTB
            // 
            this.DescriptionTB.BackColor = System.Drawing.Color.White;
            this.DescriptionTB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DescriptionTB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DescriptionTB.Location = new System.Drawing.Point(3, 16);
            this.DescriptionTB.Multiline = true;
            this.DescriptionTB.Name = "DescriptionTB";
            this.DescriptionTB.ReadOnly = true;
            this.DescriptionTB.Size = new System.Drawing.Size(553, 106);
            this.DescriptionTB.TabIndex = 0;
            // 
            // LicenseBtn
            // 
            this.LicenseBtn.BackColor = System.Drawing.SystemColors.Control;
            this.LicenseBtn.Location = new System.Drawing.Point(302, 453);
            this.LicenseBtn.Name = "LicenseBtn";
            this.LicenseBtn.Size = new System.Drawing.Size(135, 23);
            this.LicenseBtn.TabIndex = 3;
            this.LicenseBtn.Text = "License";
            this.LicenseBtn.UseVisualStyleBackColor = false;
            this.LicenseBtn.Click += new System.EventHandler(this.LicenseBtnClick);
            // 
            // WebBtn
            // 
            this.WebBtn.BackColor = System.Drawing.SystemColors.Control;
            this.WebBtn.Location = new System.Drawing.Point(443, 453);
            this.WebBtn.Name = "WebBtn";
            this.WebBtn.Size = new System.Drawing.Size(135, 23);
            this.WebBtn.TabIndex = 4;
            this.WebBtn.Text = "Webpage";
            this.WebBtn.UseVisualStyleBackColor = false;
            this.WebBtn.Click += new System.EventHandler(this.WebBtnClick);
            // 
            // MainPanel
            // 
            this.MainPanel.BackColor = System.Drawing.Color.White;
            this.MainPanel.Controls.Add(this.NumericsGB);
            this.MainPanel.Controls.Add(this.groupBox1);
            this.MainPanel.Location = new System.Drawing.Point(12, 8);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(576, 439);
            this.MainPanel.TabIndex = 9;
            // 
            // NumericsGB
            // 
            this.NumericsGB.Controls.Add(this.NBSVersionInfoLink);
            this.NumericsGB.Controls.Add(this.NumericsDescriptionTB);
            this.NumericsGB.Controls.Add(this.pictureBox3);
            this.NumericsGB.Location = new System.Drawing.Point(6, 270);
            this.NumericsGB.Name = "NumericsGB";
            this.NumericsGB.Size = new System.Drawing.Size(564, 153);
            this.NumericsGB.TabIndex = 15;
            this.NumericsGB.TabStop = false;
            this.NumericsGB.Text = "Numerics By Stata";
            // 
            // NumericsDescriptionTB
            // 
            this.NumericsDescriptionTB.BackColor = System.Drawing.Color.White;
            this.NumericsDescriptionTB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NumericsDescriptionTB.Location = new System.Drawing.Point(3, 75);
            this.NumericsDescriptionTB.Multiline = true;
            this.NumericsDescriptionTB.Name = "NumericsDescriptionTB";
            this.NumericsDescriptionTB.ReadOnly = true;
            this.NumericsDescriptionTB.Size = new System.Drawing.Size(558, 61);
            this.NumericsDescriptionTB.TabIndex = 10;
            this.NumericsDescriptionTB.Text = "The stand-alone version of VelnoTro uses the Stata numerical engine - Numerics by Stata.";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(16, 24);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(80, 40);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 4;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.PictureBox3Click);
            // 
            // ModulesPanel
            // 
            this.ModulesPanel.BackColor = System.Drawing.Color.White;
            this.ModulesPanel.Controls.Add(this.tableLayoutPanel1);
            this.ModulesPanel.Controls.Add(this.groupBox3);
            this.ModulesPanel.Location = new System.Drawing.Point(12, 8);
            this.ModulesPanel.Name = "ModulesPanel";
            this.ModulesPanel.Size = new System.Drawing.Size(576, 439);
            this.ModulesPanel.TabIndex = 10;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 400F));
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.DevBox, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 7);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(564, 294);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // MainBtn
            // 
            this.MainBtn.BackColor = System.Drawing.SystemColors.Control;
            this.MainBtn.Location = new System.Drawing.Point(20, 453);
            this.MainBtn.Name = "MainBtn";
            this.MainBtn.Size = new System.Drawing.Size(135, 23);
            this.MainBtn.TabIndex = 1;
            this.MainBtn.Text = "About";
            this.MainBtn.UseVisualStyleBackColor = false;
            this.MainBtn.Click += new System.EventHandler(this.Button1Click);
            // 
            // ModulesBtn
            // 
            this.ModulesBtn.BackColor = System.Drawing.SystemColors.Control;
            this.ModulesBtn.Location = new System.Drawing.Point(161, 453);
            this.ModulesBtn.Name = "ModulesBtn";
            this.ModulesBtn.Size = new System.Drawing.Size(135, 23);
            this.ModulesBtn.TabIndex = 2;
            this.ModulesBtn.Text = "Modules";
            this.ModulesBtn.UseVisualStyleBackColor = false;
            this.ModulesBtn.Click += new System.EventHandler(this.Button2Click);
            // 
            // LicensePanel
            // 
            this.LicensePanel.Controls.Add(this.LicenseBox);
            this.LicensePanel.Location = new System.Drawing.Point(12, 8);
            this.LicensePanel.Name = "LicensePanel";
            this.LicensePanel.Size = new System.Drawing.Size(576, 439);
            this.LicensePanel.TabIndex = 11;
            // 
            // LicenseBox
            // 
            this.LicenseBox.BackColor = System.Drawing.Color.White;
            this.LicenseBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LicenseBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LicenseBox.Location = new System.Drawing.Point(0, 0);
            this.LicenseBox.Multiline = true;
            this.LicenseBox.Name = "LicenseBox";
            this.LicenseBox.ReadOnly = true;
            this.LicenseBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.LicenseBox.Size = new System.Drawing.Size(576, 439);
            this.LicenseBox.TabIndex = 0;
            // 
            // NBSVersionInfoLink
            // 
            this.NBSVersionInfoLink.AutoSize = true;
            this.NBSVersionInfoLink.Location = new System.Drawing.Point(184, 30);
            this.NBSVersionInfoLink.Name = "NBSVersionInfoLink";
            this.NBSVersionInfoLink.Size = new System.Drawing.Size(67, 13);
            this.NBSVersionInfoLink.TabIndex = 11;
            this.NBSVersionInfoLink.TabStop = true;
            this.NBSVersionInfoLink.Tag = "";
            this.NBSVersionInfoLink.Text = "Detailed Info";
            this.NBSVersionInfoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(599, 483);
            this.Controls.Add(this.MainPanel);
            this.Controls.Add(this.ModulesBtn);
            this.Controls.Add(this.MainBtn);
            this.Controls.Add(this.WebBtn);
            this.Controls.Add(this.ModulesPanel);
            this.Controls.Add(this.LicenseBtn);
            this.Controls.Add(this.LicensePanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.Load += new System.EventHandler(this.AboutFormLoad);
            this.Shown += new System.EventHandler(this.AboutFormShown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.DevBox.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.MainPanel.ResumeLayout(false);
            this.NumericsGB.ResumeLayout(false);
            this.NumericsGB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ModulesPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.LicensePanel.ResumeLayout(false);
            this.LicensePanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListBox modulesListBox;
        private System.Windows.Forms.GroupBox DevBox;
        private VelnoTro.Core.BasicControls.PortraitBox portraitBox3;
        private VelnoTro.Core.BasicControls.PortraitBox portraitBox2;
        private VelnoTro.Core.BasicControls.PortraitBox portraitBox1;
        private VelnoTro.Core.BasicControls.PortraitBox portraitBox6;
        private VelnoTro.Core.BasicControls.PortraitBox portraitBox5;
        private VelnoTro.Core.BasicControls.PortraitBox portraitBox4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox DescriptionTB;
        private System.Windows.Forms.Button LicenseBtn;
        private System.Windows.Forms.Button WebBtn;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox headerTextBox;
        private System.Windows.Forms.Panel MainPanel;
        private System.Windows.Forms.Panel ModulesPanel;
        private System.Windows.Forms.TextBox VelnotroDescriptionTB;
        private System.Windows.Forms.GroupBox NumericsGB;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.TextBox NumericsDescriptionTB;
        private System.Windows.Forms.Button MainBtn;
        private System.Windows.Forms.Button ModulesBtn;
        private System.Windows.Forms.Panel LicensePanel;
        private System.Windows.Forms.TextBox LicenseBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.LinkLabel NBSVersionInfoLink;
    }
}
