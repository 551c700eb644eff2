namespace TablePreview {
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;

    public partial class TablePreviewComponentYR {
        private TableLayoutPanel tableLayoutPanel1;

        ///<summary>
        ///Required designer variable.
        ///</summary>
        private IContainer components = null;
        private Label label1;
        private Label90 label901;
        private Label90 label902;
        private Label90 label903;
        private Label90 label904;
        private Label90 label905;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label90 label906;
        private Label90 label907;
        private Label90 label908;
        private Label90 label909;
        private Label90 label9010;
        private Label90 label9011;
        private Label90 label9012;
        private Label90 label9013;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && components != null ) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label901 = new Label90();
            this.label902 = new Label90();
            this.label903 = new Label90();
            this.label904 = new Label90();
            this.label905 = new Label90();
            this.label906 = new Label90();
            this.label907 = new Label90();
            this.label908 = new Label90();
            this.label909 = new Label90();
            this.label9010 = new Label90();
            this.label9011 = new Label90();
            this.label9012 = new Label90();
            this.label9013 = new Label90();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.label12 = new Label();
            this.label13 = new Label();
            this.label14 = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 11; // 11
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 22F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 22F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 22F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            this.tableLayoutPanel1.Controls.Add( this.label1, 3, 0 );
            this.tableLayoutPanel1.Controls.Add( this.label901, 0, 3 );
            this.tableLayoutPanel1.Controls.Add( this.label902, 1, 3 );
            this.tableLayoutPanel1.Controls.Add( this.label903, 1, 5 );
            this.tableLayoutPanel1.Controls.Add( this.label904, 1, 7 );
            this.tableLayoutPanel1.Controls.Add( this.label905, 1, 9 );
            this.tableLayoutPanel1.Controls.Add( this.label2, 3, 1 );
            this.tableLayoutPanel1.Controls.Add( this.label3, 5, 1 );
            this.tableLayoutPanel1.Controls.Add( this.label4, 7, 1 );
            this.tableLayoutPanel1.Controls.Add( this.label5, 9, 1 );
            this.tableLayoutPanel1.Controls.Add( this.label6, 0, 0 );
            this.tableLayoutPanel1.Controls.Add( this.label906, 2, 3 );
            this.tableLayoutPanel1.Controls.Add( this.label907, 2, 4 );
            this.tableLayoutPanel1.Controls.Add( this.label908, 2, 5 );
            this.tableLayoutPanel1.Controls.Add( this.label909, 2, 6 );
            this.tableLayoutPanel1.Controls.Add( this.label9010, 2, 7 );
            this.tableLayoutPanel1.Controls.Add( this.label9011, 2, 8 );
            this.tableLayoutPanel1.Controls.Add( this.label9012, 2, 9 );
            this.tableLayoutPanel1.Controls.Add( this.label9013, 2, 10 );
            this.tableLayoutPanel1.Controls.Add( this.label7, 3, 2 );
            this.tableLayoutPanel1.Controls.Add( this.label8, 4, 2 );
            this.tableLayoutPanel1.Controls.Add( this.label9, 5, 2 );
            this.tableLayoutPanel1.Controls.Add( this.label10, 6, 2 );
            this.tableLayoutPanel1.Controls.Add( this.label11, 7, 2 );
            this.tableLayoutPanel1.Controls.Add( this.label12, 8, 2 );
            this.tableLayoutPanel1.Controls.Add( this.label13, 9, 2 );
            this.tableLayoutPanel1.Controls.Add( this.label14, 10, 2 );
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point( 0, 0 );
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 11; // 11
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Absolute, 22F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Absolute, 22F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Absolute, 22F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Percent, 12.5F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Percent, 12.5F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Percent, 12.5F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Percent, 12.5F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Percent, 12.5F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Percent, 12.5F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Percent, 12.5F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Percent, 12.5F ) );
            this.tableLayoutPanel1.Size = new System.Drawing.Size( 428, 398 );
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.DarkGray;
            this.tableLayoutPanel1.SetColumnSpan( this.label1, 8 );
            this.label1.Dock = DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point( 70, 1 );
            this.label1.Margin = new Padding( 0 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 357, 22 );
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.DarkGray;
            this.tableLayoutPanel1.SetColumnSpan( this.label2, 2 );
            this.label2.Dock = DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point( 70, 24 );
            this.label2.Margin = new Padding( 0 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 87, 22 );
            this.label2.TabIndex = 6;
            this.label2.Text = "label2";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.DarkGray;
            this.tableLayoutPanel1.SetColumnSpan( this.label3, 2 );
            this.label3.Dock = DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point( 158, 24 );
            this.label3.Margin = new Padding( 0 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 87, 22 );
            this.label3.TabIndex = 7;
            this.label3.Text = "label3";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.DarkGray;
            this.tableLayoutPanel1.SetColumnSpan( this.label4, 2 );
            this.label4.Dock = DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point( 246, 24 );
            this.label4.Margin = new Padding( 0 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 87, 22 );
            this.label4.TabIndex = 8;
            this.label4.Text = "label4";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.DarkGray;
            this.tableLayoutPanel1.SetColumnSpan( this.label5, 2 );
            this.label5.Dock = DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point( 334, 24 );
            this.label5.Margin = new Padding( 0 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 93, 22 );
            this.label5.TabIndex = 9;
            this.label5.Text = "label5";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.DarkGray;
            this.tableLayoutPanel1.SetColumnSpan( this.label6, 3 );
            this.label6.Dock = DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point( 1, 1 );
            this.label6.Margin = new Padding( 0 );
            this.label6.Name = "label6";
            this.tableLayoutPanel1.SetRowSpan( this.label6, 3 );
            this.label6.Size = new System.Drawing.Size( 68, 68 );
            this.label6.TabIndex = 10;
            // 
            // label901 
            // 
            this.label901.AutoSize = true;
            this.label901.BackColor = System.Drawing.Color.DarkGray;
            this.label901.Dock = DockStyle.Fill;
            this.label901.Location = new System.Drawing.Point( 1, 70 );
            this.label901.Margin = new Padding( 0 );
            this.label901.Name = "label901";
            this.tableLayoutPanel1.SetRowSpan( this.label901, 8 );
            this.label901.Size = new System.Drawing.Size( 22, 327 );
            this.label901.TabIndex = 1;
            this.label901.Text = "label901";
            this.label901.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label902 
            // 
            this.label902.AutoSize = true;
            this.label902.BackColor = System.Drawing.Color.DarkGray;
            this.label902.Dock = DockStyle.Fill;
            this.label902.Location = new System.Drawing.Point( 24, 70 );
            this.label902.Margin = new Padding( 0 );
            this.label902.Name = "label902";
            this.tableLayoutPanel1.SetRowSpan( this.label902, 2 );
            this.label902.Size = new System.Drawing.Size( 22, 81 );
            this.label902.TabIndex = 2;
            this.label902.Text = "label902";
            this.label902.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label903 
            // 
            this.label903.AutoSize = true;
            this.label903.BackColor = System.Drawing.Color.DarkGray;
            this.label903.Dock = DockStyle.Fill;
            this.label903.Location = new System.Drawing.Point( 24, 152 );
            this.label903.Margin = new Padding( 0 );
            this.label903.Name = "label903";
            this.tableLayoutPanel1.SetRowSpan( this.label903, 2 );
            this.label903.Size = new System.Drawing.Size( 22, 81 );
            this.label903.TabIndex = 3;
            this.label903.Text = "label903";
            this.label903.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label904 
            // 
            this.label904.AutoSize = true;
            this.label904.BackColor = System.Drawing.Color.DarkGray;
            this.label904.Dock = DockStyle.Fill;
            this.label904.Location = new System.Drawing.Point( 24, 234 );
            this.label904.Margin = new Padding( 0 );
            this.label904.Name = "label904";
            this.tableLayoutPanel1.SetRowSpan( this.label904, 2 );
            this.label904.Size = new System.Drawing.Size( 22, 81 );
            this.label904.TabIndex = 4;
            this.label904.Text = "label904";
            this.label904.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label905 
            // 
            this.label905.AutoSize = true;
            this.label905.BackColor = System.Drawing.Color.DarkGray;
            this.label905.Dock = DockStyle.Fill;
            this.label905.Location = new System.Drawing.Point( 24, 316 );
            this.label905.Margin = new Padding( 0 );
            this.label905.Name = "label905";
            this.tableLayoutPanel1.SetRowSpan( this.label905, 2 );
            this.label905.Size = new System.Drawing.Size( 22, 81 );
            this.label905.TabIndex = 5;
            this.label905.Text = "label905";
            this.label905.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label906 
            // 
            this.label906.AutoSize = true;
            this.label906.BackColor = System.Drawing.Color.DarkGray;
            this.label906.Dock = DockStyle.Fill;
            this.label906.Location = new System.Drawing.Point( 47, 70 );
            this.label906.Margin = new Padding( 0 );
            this.label906.Name = "label906";
            this.label906.Size = new System.Drawing.Size( 22, 40 );
            this.label906.TabIndex = 11;
            this.label906.Text = "label906";
            this.label906.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label907 
            // 
            this.label907.AutoSize = true;
            this.label907.BackColor = System.Drawing.Color.DarkGray;
            this.label907.Dock = DockStyle.Fill;
            this.label907.Location = new System.Drawing.Point( 47, 111 );
            this.label907.Margin = new Padding( 0 );
            this.label907.Name = "label907";
            this.label907.Size = new System.Drawing.Size( 22, 40 );
            this.label907.TabIndex = 12;
            this.label907.Text = "label907";
            this.label907.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label908 
            // 
            this.label908.AutoSize = true;
            this.label908.BackColor = System.Drawing.Color.DarkGray;
            this.label908.Dock = DockStyle.Fill;
            this.label908.Location = new System.Drawing.Point( 47, 152 );
            this.label908.Margin = new Padding( 0 );
            this.label908.Name = "label908";
            this.label908.Size = new System.Drawing.Size( 22, 40 );
            this.label908.TabIndex = 13;
            this.label908.Text = "label908";
            this.label908.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label909 
            // 
            this.label909.AutoSize = true;
            this.label909.BackColor = System.Drawing.Color.DarkGray;
            this.label909.Dock = DockStyle.Fill;
            this.label909.Location = new System.Drawing.Point( 47, 193 );
            this.label909.Margin = new Padding( 0 );
            this.label909.Name = "label909";
            this.label909.Size = new System.Drawing.Size( 22, 40 );
            this.label909.TabIndex = 14;
            this.label909.Text = "label909";
            this.label909.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9010 
            // 
            this.label9010.AutoSize = true;
            this.label9010.BackColor = System.Drawing.Color.DarkGray;
            this.label9010.Dock = DockStyle.Fill;
            this.label9010.Location = new System.Drawing.Point( 47, 234 );
            this.label9010.Margin = new Padding( 0 );
            this.label9010.Name = "label9010";
            this.label9010.Size = new System.Drawing.Size( 22, 40 );
            this.label9010.TabIndex = 15;
            this.label9010.Text = "label9010";
            this.label9010.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9011 
            // 
            this.label9011.AutoSize = true;
            this.label9011.BackColor = System.Drawing.Color.DarkGray;
            this.label9011.Dock = DockStyle.Fill;
            this.label9011.Location = new System.Drawing.Point( 47, 275 );
            this.label9011.Margin = new Padding( 0 );
            this.label9011.Name = "label9011";
            this.label9011.Size = new System.Drawing.Size( 22, 40 );
            this.label9011.TabIndex = 16;
            this.label9011.Text = "label9011";
            this.label9011.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9012 
            // 
            this.label9012.AutoSize = true;
            this.label9012.BackColor = System.Drawing.Color.DarkGray;
            this.label9012.Dock = DockStyle.Fill;
            this.label9012.Location = new System.Drawing.Point( 47, 316 );
            this.label9012.Margin = new Padding( 0 );
            this.label9012.Name = "label9012";
            this.label9012.Size = new System.Drawing.Size( 22, 40 );
            this.label9012.TabIndex = 17;
            this.label9012.Text = "label9012";
            this.label9012.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9013 
            // 
            this.label9013.AutoSize = true;
            this.label9013.BackColor = System.Drawing.Color.DarkGray;
            this.label9013.Dock = DockStyle.Fill;
            this.label9013.Location = new System.Drawing.Point( 47, 357 );
            this.label9013.Margin = new Padding( 0 );
            this.label9013.Name = "label9013";
            this.label9013.Size = new System.Drawing.Size( 22, 40 );
            this.label9013.TabIndex = 18;
            this.label9013.Text = "label9013";
            this.label9013.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.DarkGray;
            this.label7.Dock = DockStyle.Fill;
            this.label7.Location = new System.Drawing.Point( 70, 47 );
            this.label7.Margin = new Padding( 0 );
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size( 43, 22 );
            this.label7.TabIndex = 19;
            this.label7.Text = "label7";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.DarkGray;
            this.label8.Dock = DockStyle.Fill;
            this.label8.Location = new System.Drawing.Point( 114, 47 );
            this.label8.Margin = new Padding( 0 );
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size( 43, 22 );
            this.label8.TabIndex = 20;
            this.label8.Text = "label8";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.DarkGray;
            this.label9.Dock = DockStyle.Fill;
            this.label9.Location = new System.Drawing.Point( 158, 47 );
            this.label9.Margin = new Padding( 0 );
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size( 43, 22 );
            this.label9.TabIndex = 21;
            this.label9.Text = "label9";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.DarkGray;
            this.label10.Dock = DockStyle.Fill;
            this.label10.Location = new System.Drawing.Point( 202, 47 );
            this.label10.Margin = new Padding( 0 );
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size( 43, 22 );
            this.label10.TabIndex = 22;
            this.label10.Text = "label10";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.DarkGray;
            this.label11.Dock = DockStyle.Fill;
            this.label11.Location = new System.Drawing.Point( 246, 47 );
            this.label11.Margin = new Padding( 0 );
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size( 43, 22 );
            this.label11.TabIndex = 23;
            this.label11.Text = "label11";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.DarkGray;
            this.label12.Dock = DockStyle.Fill;
            this.label12.Location = new System.Drawing.Point( 290, 47 );
            this.label12.Margin = new Padding( 0 );
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size( 43, 22 );
            this.label12.TabIndex = 24;
            this.label12.Text = "label12";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.DarkGray;
            this.label13.Dock = DockStyle.Fill;
            this.label13.Location = new System.Drawing.Point( 334, 47 );
            this.label13.Margin = new Padding( 0 );
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size( 43, 22 );
            this.label13.TabIndex = 25;
            this.label13.Text = "label13";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.DarkGray;
            this.label14.Dock = DockStyle.Fill;
            this.label14.Location = new System.Drawing.Point( 378, 47 );
            this.label14.Margin = new Padding( 0 );
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size( 49, 22 );
            this.label14.TabIndex = 26;
            this.label14.Text = "label14";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TablePreviewComponentYR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add( this.tableLayoutPanel1 );
            this.Name = "TablePreviewComponentYR";
            this.Size = new System.Drawing.Size( 428, 398 );
            this.tableLayoutPanel1.ResumeLayout( false );
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout( false );

        }
        #endregion
    }
}
