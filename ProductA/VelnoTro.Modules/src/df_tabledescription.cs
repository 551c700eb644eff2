/*
 * A dockable pane holding one multiline hinted text box that fills its whole client area, exposed
 * publicly so the owning form can write text into it.
 */
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;
using VelnoTro.Controls;



namespace VelnoTro.Modules
{
	class DF_TableDescription : DockContent
	{
		public HintedTextBox TextBox1;

		public DF_TableDescription()
		{

			TextBox1 = new HintedTextBox();

			// Layout is suspended while the box is configured and added, so docking and sizing are
			// applied in a single pass by ResumeLayout and PerformLayout below.
			this.SuspendLayout();
			//
			// textBox1
			//
			this.TextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TextBox1.Location = new System.Drawing.Point(0, 0);
			
			this.TextBox1.Multiline = true;
			this.TextBox1.Name = "textBox1";
			this.TextBox1.Size = new System.Drawing.Size(284, 264);
			this.TextBox1.TabIndex = 0;

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 264);

			this.Controls.Add(this.TextBox1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "DF_TableDescription";
			this.Text = "DF_TableDescription";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
