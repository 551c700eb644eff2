using VelnoTro.Core;
using VelnoTro.Local;
using VelnoTro.Utils;

namespace VelnoTro.Controls
{
    using System.Windows.Forms;

    public partial class RadioGroupControl
    : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.IContainer components = null;

    #region Work-around for VS .NET designer bug

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		} // Dispose

        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this.ButtonsPanel = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // Buttons
            // 
            this.ButtonsPanel.Dock = DockStyle.Fill;
            this.ButtonsPanel.Location = new System.Drawing.Point(0,0);
            this.ButtonsPanel.Name = "ButtonsPanel";
            this.ButtonsPanel.Padding = new System.Windows.Forms.Padding(6,0,0,0);
            this.ButtonsPanel.Size = new System.Drawing.Size(150, 150);
            this.ButtonsPanel.TabIndex = 0;
            // 
            // RadioGroupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ButtonsPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RadioGroupControl";
            this.ResumeLayout(false);
		} // InitializeComponent

	#endregion Work-around for VS .NET designer bug
	#endregion Component Designer generated code

	#region Data members - generated code
		private FlowLayoutPanel ButtonsPanel;
	#endregion Data members - generated code
    } // class RadioGroupControl
} // namespace VelnoTro.Controls
