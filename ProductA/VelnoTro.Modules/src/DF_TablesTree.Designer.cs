#region Using directives

using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
#endregion

namespace VelnoTro.Modules
{
    internal class DF_TablesTree : DockContent
    {
        public VelnotroExtendedTreeView ExtendedTree1;
        public System.Windows.Forms.GroupBox TreeBox;
        public System.Windows.Forms.Panel ts1;
        public System.Windows.Forms.Button bt1;
        public System.Windows.Forms.Button bt2;
        public System.Windows.Forms.Button bt3;

        private TableLayoutPanel Sp1;

        public DF_TablesTree()
        {
            Sp1 = new TableLayoutPanel();
            Sp1.RowCount = 1;
            Sp1.ColumnCount = 1;
            Sp1.Dock = DockStyle.Fill;
            Controls.Add(Sp1);

            TreeBox = new System.Windows.Forms.GroupBox();
            Sp1.Controls.Add(TreeBox, 0, 0);
            // 
            // groupBox1
            // 
            TreeBox.Dock = System.Windows.Forms.DockStyle.Fill;
            TreeBox.Location = new System.Drawing.Point(0, 0);
            TreeBox.Name = "groupBox1";
            TreeBox.Size = new System.Drawing.Size(618, 484);
            TreeBox.TabIndex = 0;
            TreeBox.TabStop = false;
            TreeBox.Text = "Tables";
            TreeBox.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // extendedTree1
            // 
            this.ExtendedTree1 = new VelnotroExtendedTreeView();
            this.SuspendLayout();
            this.ExtendedTree1.CheckBoxes = true;
            this.ExtendedTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ExtendedTree1.Location = new System.Drawing.Point(0, 0);
            this.ExtendedTree1.Name = "extendedTree1";
            this.ExtendedTree1.Size = new System.Drawing.Size(284, 264);
            this.ExtendedTree1.TabIndex = 0;
            // 
            // DF_TablesTree
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 264);
            TreeBox.Controls.Add(this.ExtendedTree1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DF_TablesTree";
            this.Text = "DF_TablesTree";
            this.ResumeLayout(false);
        }
    }
}
