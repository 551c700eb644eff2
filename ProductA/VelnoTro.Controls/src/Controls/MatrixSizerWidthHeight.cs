/*
 * Builds a width input, a height input and a button in one horizontal flow panel and turns the
 * button click into a dimensions-changed notification. SetDimensions writes the given size into
 * both inputs and remembers it. The click reads both inputs back and raises OnDimensionsChanged
 * only for a valid, different size. PlaceControls must run, through InitializeInput, before
 * SetDimensions or AssignProperTexts, because both use the controls it creates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro;
using VelnoTro.Local;
using VelnoTro.Library;
using VelnoTro.Core;

namespace VelnoTro.Controls
{
	public class MatrixSizerWidthHeight : MatrixSizerBase
	{
		int _columnCount = 0;
		int _rowCount = 0;
		private TextboxInput _heightEdit;
		private TextboxInput _widthEdit;
		private Button _setButton;
		
		
		public override void InitializeInput()
		{
			MaximumSize = new Size(0, 0);
			PlaceControls();
		}
		
		public override void SetDimensions(int columnCount, int rowCount)
		{
			// Stored so a later click with unchanged values raises no event.
			_columnCount = columnCount;
			_rowCount = rowCount;
			
			_widthEdit.SetStringValue(_columnCount.ToString());
			_heightEdit.SetStringValue(_rowCount.ToString());
		}
		
		#region Internal Methods
		#region Internal Methods
		private void PlaceControls()
		{
			FlowLayoutPanel panel = new FlowLayoutPanel();
			panel.Dock = DockStyle.Fill;
			panel.WrapContents = false;
			Controls.Add(panel);

			
			// place controls:
			// width = edit  height = edit   setButton = button
			_widthEdit = new TextboxInput();
			_widthEdit.Top = 2;
			_widthEdit.Left = 0;
			_widthEdit.InputWidth = 20;
			_widthEdit.Width = 100;
			panel.Controls.Add(_widthEdit);
			
			
			_heightEdit = new TextboxInput();
			_heightEdit.Top = 2;
			// The flow panel positions its children itself, so these Left values mostly feed the
			// Width computed below: the height input lands at 0 + 100 + 20 = 120 and the button at
			// 240.
			_heightEdit.Left = _widthEdit.Left + _widthEdit.Width + 20;
			_heightEdit.InputWidth = 20;
			_heightEdit.Width = 100;
			panel.Controls.Add(_heightEdit);
			
			_setButton = new Button();
			_setButton.Left = _heightEdit.Left + _heightEdit.Width + 20;
			_setButton.Top = _widthEdit.Top - 1;
			_setButton.Click += SetButton_Click;
			panel.Controls.Add(_setButton);
			
			Width = _setButton.Left + _setButton.Width + 20;
			Height = _setButton.Height + 4;
		}
		#endregion

		#endregion

		private void SetButton_Click(object sender, EventArgs e)
		{
			int newColumnCount;
			int newRowCount;
			// Both values must parse as integers; a failure in either returns without changing the
			// stored size.
			if (!int.TryParse(_widthEdit.GetStringValue(), out newColumnCount) ||
			    !int.TryParse(_heightEdit.GetStringValue(), out newRowCount))
				return;
			// The event fires only when the parsed size differs from the last one stored;
			// non-integer input is ignored silently.
			if ( newColumnCount != _columnCount || newRowCount != _rowCount ) {
				_columnCount = newColumnCount;
				_rowCount = newRowCount;
				OnDimensionsChanged(newColumnCount, newRowCount);
			}
		}
		
		public override void AssignProperTexts()
		{
			// Each child input's tag is derived from this control's tag by adding a ".h" or ".w"
			// suffix.
			_setButton.Text = GetLocalizedString(TagVelnotro + ".s");
			_heightEdit.TagVelnotro = TagVelnotro + ".h";
			_widthEdit.TagVelnotro = TagVelnotro + ".w";
		}
	}
}
