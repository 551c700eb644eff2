/*
 * A maximized MDI form with a 65-pixel toolbar strip across the top and a dock panel filling the
 * rest. The dock panel holds the tables tree on the left, user output as the document, and the
 * description below the output. The toolbar holds the SE and FREQ check boxes, the generate
 * button, a hidden progress indicator and a condition editor. All of these are public so that the
 * view built by GetView can reach them. The form refuses every close request.
 */
using System.Windows.Forms;
using System.Drawing;

using WeifenLuo.WinFormsUI.Docking;

using VelnoTro;
using VelnoTro.Core.Interfaces;
using VelnoTro.Core.Tables;
using VelnoTro.Utils;
using VelnoTro.Local;
using VelnoTro.Controls;
using VelnoTro.Config;

namespace VelnoTro.Modules
{
	internal class RHS_Alternative : Form
	{
		#region Design

		/// <summary>
		/// Height of the toolbar strip; the dock panel starts at this y offset and is shorter by
		/// the same amount.
		/// </summary>
		const int ToolBarH = 65;

		protected const string IniSection = "TABLES_COMPONENT";

		private DockPanel DP;

		internal DF_TableDescription DF_Description;
		internal DF_TablesTree DF_Tree;
		internal DF_UserOutput DF_Output;

		private Panel ToolPanel;

		private GroupBox Gb1;
		public CheckBox FpCheckSE;
		public CheckBox FpCheckFREQ;

		public Button FpGenerateButton;
		public IProgressIndicator FpSquareProgress;
		public VelnoTro.Core.BasicControls.ConditionEditor FpConditionEditor;
		#endregion

		public RHS_Alternative()
		{
			IsMdiContainer = true;
			BuildDockOnTopOf(this);
			this.WindowState = FormWindowState.Maximized;

			// Cancelling FormClosing keeps the form open whenever a close is requested.
			this.FormClosing += new FormClosingEventHandler(PreventFromClosing);
		}

		// Creating dock panel and controls on top of the given container
		private void BuildDockOnTopOf(Control C)
		{
			C.MinimumSize = new Size(640, 480);

			// Docking is off and anchors are used instead, so the panel resizes with the form
			// while leaving the toolbar strip free.
			DP = new DockPanel();
			DP.Theme = new PlainTheme();
			DP.Dock = DockStyle.None;

			DP.Location = new Point(0, ToolBarH);
			// For example, a client area of 800x600 gives a dock panel of 800x535 at y 65.
			DP.Size = new Size(C.ClientSize.Width, C.ClientSize.Height - ToolBarH);
			DP.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;

			C.Controls.Add(DP);

			DF_Description = new DF_TableDescription();
			DF_Tree = new DF_TablesTree();
			DF_Output = new DF_UserOutput();

			// CreateFixed builds ToolPanel, so it must run before ToolPanel is added below.
			CreateFixed(C);

			C.Controls.Add(ToolPanel);

			// Bringing the toolbar to the front keeps it above the dock panel in z-order.
			ToolPanel.BringToFront();

			DF_Description.Show(DP, DockState.DockRightAutoHide);
			DF_Tree.Show(DP, DockState.DockLeft);
			DF_Output.Show(DP, DockState.Document);

			// The panes are first shown in their initial states and then re-docked against the
			// output pane, giving the tree to its left and the description beneath it.
			DF_Tree.DockTo(DF_Output.Pane, DockStyle.Left, 1);
			DF_Description.DockTo(DF_Output.Pane, DockStyle.Bottom, 1);
		}

		private static void PreventFromClosing(object sender, FormClosingEventArgs e)
		{
			e.Cancel = true;
		}

		/// <summary>
		/// Each call wraps this form in a new view object.
		/// </summary>
		public IRHSView GetView()
		{
			return new RHS_Alt2View(this);
		}

		/// <summary>
		/// Relies on controls created in the constructor, so it can only run after construction.
		/// </summary>
		public void Localize()
		{
			#region Controls local
			
			DF_Tree.TreeBox.Text = TEXT.GetInterface(IniSection, "groupBox2");

			FpCheckFREQ.Text = TEXT.GetInterface(IniSection, "FREQ_CheckBox");
			FpCheckSE.Text = TEXT.GetInterface(IniSection, "SE_CheckBox");
			#endregion

			#region Dock Panel texts
			DF_Description.Text = TEXT.GetInterface(RHS_Alternative.IniSection, "DescriptionPage");
			DF_Output.Text = TEXT.GetInterface(RHS_Alternative.IniSection, "tabPageMG");
			#endregion
		}

		private void CreateFixed(Control C)
		{
			ToolPanel = new Panel();

			Gb1 = new GroupBox();
			this.FpCheckSE = new CheckBox();
			this.FpCheckFREQ = new CheckBox();
			//
			// groupBox1
			//
			Gb1.Dock = DockStyle.None;
			Gb1.Location = new Point(3, 0);
			Gb1.Name = "groupBox1";

			// The group box is as tall as the toolbar strip.
			Gb1.Size = new Size(220, RHS_Alternative.ToolBarH);
			Gb1.Anchor = AnchorStyles.Left | AnchorStyles.Top;

			Gb1.TabIndex = 0;
			Gb1.TabStop = false;
			Gb1.Text = "For all tables";
			// 
			// ToolPanel
			// 
			ToolPanel.Size = new Size(C.ClientSize.Width, ToolBarH);
			ToolPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			// 
			// FpCheckSE
			// 
			this.FpCheckSE.AutoSize = true;
			this.FpCheckSE.Location = new Point(3, 24);
			this.FpCheckSE.Name = "SE_CheckBox";
			this.FpCheckSE.Size = new Size(128, 17);
			this.FpCheckSE.TabIndex = 2;
			this.FpCheckSE.Tag = "";
			this.FpCheckSE.Text = "Standard errors (slow)";
			this.FpCheckSE.UseVisualStyleBackColor = true;
			// 
			// FpCheckFREQ
			// 
			this.FpCheckFREQ.AutoSize = true;
			this.FpCheckFREQ.Location = new Point(3, 40);
			this.FpCheckFREQ.Name = "FREQ_CheckBox";
			this.FpCheckFREQ.Size = new System.Drawing.Size(84, 17);
			this.FpCheckFREQ.TabIndex = 3;
			this.FpCheckFREQ.Tag = "";
			this.FpCheckFREQ.Text = "Frequencies";
			this.FpCheckFREQ.UseVisualStyleBackColor = true;

			FpGenerateButton = new Button();
			
			FpGenerateButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			FpGenerateButton.BackColor = System.Drawing.SystemColors.ButtonFace;
			// The generate button starts disabled.
			FpGenerateButton.Enabled = false;
			FpGenerateButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			FpGenerateButton.ForeColor = System.Drawing.Color.ForestGreen;
			FpGenerateButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			// Keeps a 3-pixel right margin; with an 800-pixel client width the button sits at x
			// 636, and its right anchor keeps it there on resize.
			FpGenerateButton.Location = new Point(C.ClientSize.Width - 161 - 3, 9);
			FpGenerateButton.Name = "GenerateTablesButton";
			FpGenerateButton.Size = new Size(161, 52);
			FpGenerateButton.TabIndex = 8;
			FpGenerateButton.Tag = "REQ_FILES";
			FpGenerateButton.Text = "Generate";
			FpGenerateButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			FpGenerateButton.UseVisualStyleBackColor = false;

			FpSquareProgress = new VelnotroSquareProgress();
			FpSquareProgress.Location = new Point(100, 0);
			FpSquareProgress.Visible = false;

			FpConditionEditor = new VelnoTro.Core.BasicControls.ConditionEditor();
			// Placed just to the right of the 220-pixel-wide group box, and stretched by its right
			// anchor when the form widens.
			FpConditionEditor.Location = new Point(230, 32);
			FpConditionEditor.Size = new Size(200, 32);
			FpConditionEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			
			Gb1.Controls.Add(this.FpCheckFREQ);
			Gb1.Controls.Add(this.FpCheckSE);

			ToolPanel.Controls.Add(this.FpGenerateButton);
			// The progress indicator is typed as an interface, so it is cast through object to add
			// it as a Control.
			ToolPanel.Controls.Add((Control)(object)FpSquareProgress);
			ToolPanel.Controls.Add(FpConditionEditor);
			ToolPanel.Controls.Add(Gb1);
		}
	}
}
