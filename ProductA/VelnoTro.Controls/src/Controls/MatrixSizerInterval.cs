/*
 * Chooses matrix dimensions as a column count plus a row range given by start, end and step
 * fields, with a button that reports the resulting size through DimensionsChanged. The row count
 * is the number of steps needed to cover end minus start. The state is saved and restored as text
 * of the form "columns, start, step, end, reset", and IsInReset switches the button caption and
 * locks the end and step fields. InitializeInput builds the child inputs, which the other members
 * depend on.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using VelnoTro.Library;
using VelnoTro.Local;
using VelnoTro.Core;

namespace VelnoTro.Controls
{
	public class MatrixSizerInterval : MatrixSizerBase
	{
		
		public const int DEFAULT_FROM = 0;
		public const int DEFAULT_COLUMN_COUNT = 1;
		public const int DEFAULT_INTERVAL = 1;
		
		/// <summary>
		/// Reset indicator
		/// </summary>
		private bool _isInReset;
		/// <summary>
		/// Column count, kept apart from the edit fields and not shown in any of them.
		/// </summary>
		private int _widthHolder;
		
		NumericInput _fromEdit;
		NumericInput _toEdit;
		NumericInput _intervalEdit;
		Button _setIntervalButton;

		public bool IsInReset {
			get { return _isInReset; }
			set { 
				_isInReset = value;
				// While in reset, the end and step fields are locked; the button caption switches
				// between the ".r" and ".s" texts.
				_toEdit.Enabled = !value;
				_intervalEdit.Enabled = !value;
				
				SetButtonText();
			}
		}

		public override void InitializeInput()
		{
			MaximumSize = new Size(0, 0);
			PlaceControls();
			
			TagChanged += MatrixSizerInterval_TagChanged;		
		}
		


		#region Properties
		public int ColumnCount 
		{
			get { return _widthHolder;}
			set { _widthHolder = value; }
		}
		
		public int RowCount 
		{
			get {
				// A step of 0, including an unparsable step field, gives 0 rows instead of
				// dividing by zero.
				if (0 == Interval)
					return 0;
				// Rounds up. For example, start 0, end 25 and step 10 give 25 / 10 = 2 with
				// remainder 5, so 3 rows.
				int result = (IntervalEnd - IntervalStart)/ Interval;
				if (0 !=(IntervalEnd - IntervalStart)%Interval )
					result ++;
				return result;
			}
		}
		public int IntervalStart 
		{
			get { 
				int result;
				return int.TryParse(_fromEdit.GetStringValue(), out result)? result : 0; 
			}
		}
		
		public int Interval {
			get { 
				int result;
				return int.TryParse(_intervalEdit.GetStringValue(), out result)? result : 0;
			} 
		}
		
		public int IntervalEnd {
			get { 
				int result;
				return int.TryParse(_toEdit.GetStringValue(), out result)? result : 0;
			} 
		}
		#endregion
		
		#region Internal Methods
		protected override void SetupActiveInputControl()
		{
			// do nothing !!!!!!!!!!
		}
		
		public override void SetStringValue(string v)
		{
			if (string.IsNullOrEmpty(v)) {
				// With no value, only the step field gets a default of 1; the other fields keep
				// their current contents.
				_intervalEdit.Text = 1.ToString();
				return;
			}
					
			
			// column count, column interval start, overall column interval end, interval, reset
			string[] values = v.Split(',');
			// Parts in order: column count, start, step, end, and an optional reset flag. Missing
			// required parts or non-integer parts throw ArgumentException.
			if (values.Length < 4)
				throw new ArgumentException(string.Format("There are should be at least {0} parts", 4));
			
			
			int intVal = MatrixSizerInterval.DEFAULT_COLUMN_COUNT;
			string temp = values[0].Trim();
			// The column count and start may be left blank and then default to 1 and 0; the step
			// and end parts must be integers.
			if ( string.Empty != temp ){
				if (!int.TryParse(temp, out intVal))
					throw new ArgumentException ("First part (column count) should be int value or empty");				
			}
				
				
				
			int from = MatrixSizerInterval.DEFAULT_FROM;
			temp = values[1].Trim();
			if( string.Empty != temp){
				if (!int.TryParse(temp, out from))
					throw new ArgumentException ("Second part (internval start) should be int value or empty");
			}
			
			int Interval;
			if (!int.TryParse(values[2], out Interval))
				throw new ArgumentException("Third part (interval) should be int value");
			
			int rows;
			if (!int.TryParse(values[3], out rows))
				throw new ArgumentException("Fourth part (interval end) should be int value");
			
			// The reset flag is read case-insensitively as "1" or "true"; when the fifth part is
			// absent, IsInReset keeps its current value.
			if (values.Length > 4) {
				string tempStr = values[4].Trim().ToUpper();
				IsInReset = ("1" == tempStr)||("TRUE" == tempStr);
			}
			
			
			_widthHolder = intVal;
			_fromEdit.SetStringValue(from.ToString());
			_intervalEdit.SetStringValue(Interval.ToString());
			_toEdit.SetStringValue(rows.ToString());
			
		}
		
		public override string GetStringValue()
		{
			int from;
			if (!int.TryParse(_fromEdit.StringValue, out from))
				return "";
			
			int interval;
			if (!int.TryParse(_intervalEdit.StringValue, out interval))
				return "";
			
			int rows;
			if (!int.TryParse(_toEdit.StringValue, out rows))
				return "";
			
			// For example, this gives "3, 0, 10, 25, False". The bool prints as "True"/"False",
			// which SetStringValue reads back through its upper-case comparison, so the text
			// round-trips. The result is empty if any field isn't an integer.
			return string.Format("{0}, {1}, {2}, {3}, {4}", _widthHolder, from, interval, rows, IsInReset);
		}
		
		public override void SetDimensions(int columnCount, int rowCount)
		{
			ColumnCount = columnCount;
			
			int interval = DEFAULT_INTERVAL;
			// A failed parse sets interval to 0, which the next check replaces with 1, so the step
			// is always at least 1 here.
			int.TryParse(_intervalEdit.GetStringValue(), out interval);
			if (0 == interval)
				interval = DEFAULT_INTERVAL;
			_intervalEdit.SetStringValue(interval.ToString());
			
			int from = DEFAULT_FROM;
			// A failed parse leaves from at 0, the same as DEFAULT_FROM.
			int.TryParse(_fromEdit.GetStringValue(), out from);
			_fromEdit.SetStringValue(from.ToString());
			
			// The end is placed so that RowCount gives back rowCount exactly. For example, start
			// 5, step 10 and 3 rows give end 35, and (35 - 5) / 10 = 3. No DimensionsChanged event
			// is raised.
			_toEdit.SetStringValue((from + rowCount * interval).ToString());
		}
		#endregion
		
		private void PlaceControls()
		{
			FlowLayoutPanel panel = new FlowLayoutPanel();
			panel.Dock = DockStyle.Fill;
			panel.WrapContents = false;
			Controls.Add(panel);

			
			// place controls:
			// from = edit  to = edit step = edit setButton = button
			_fromEdit = new NumericInput();
			_fromEdit.Top = 2;
			_fromEdit.Left = 0;
			_fromEdit.InputWidth = 40;
			_fromEdit.Width = 100;
			_fromEdit.EditEnabled = false;
			panel.Controls.Add(_fromEdit);
			
			
			_toEdit = new NumericInput();
			_toEdit.Top = 2;
			_toEdit.Left = _fromEdit.Left + _fromEdit.Width + 10;
			_toEdit.InputWidth = 40;
			_toEdit.Width = 100;
			panel.Controls.Add(_toEdit);
			
			
			_intervalEdit = new NumericInput();
			_intervalEdit.Top = 2;
			_intervalEdit.Left = _toEdit.Left + _toEdit.Width + 10;
			_intervalEdit.InputWidth = 40;
			_intervalEdit.Width = 100;
			panel.Controls.Add(_intervalEdit);
			
			_setIntervalButton = new Button();
			_setIntervalButton.Left = _intervalEdit.Left + _intervalEdit.Width + 20;
			_setIntervalButton.Top = 2;
			_setIntervalButton.Click += _setIntervalButton_Click;
			panel.Controls.Add(_setIntervalButton);
			
			// The sizer's own width and height come from the offsets computed above, while the
			// FlowLayoutPanel arranges the children left to right itself.
			Width = _setIntervalButton.Left + _setIntervalButton.Width + 20;
			Height = _setIntervalButton.Height + 4;
			
			ActiveInput = panel;
		}

		
		#region eventhandlers
		private void _setIntervalButton_Click(object sender, EventArgs e)
		{
			// Reports the stored column count together with the row count derived from the current
			// start, end and step fields.
			OnDimensionsChanged(ColumnCount, RowCount);
		}
		
		void IntervalChanged(object sender, EventArgs e)
		{
			OnDimensionsChanged(ColumnCount, RowCount);
		}
		
		void MatrixSizerInterval_TagChanged(object sender, string OldTag, string NewTag) 
		{       
		    // Child tags are derived from this control's tag with the suffixes ".b", ".e" and
		    // ".i", so they follow any change of the parent tag.
		    _fromEdit.TagVelnotro = TagVelnotro + ".b";
		    _toEdit.TagVelnotro = TagVelnotro + ".e";
		    _intervalEdit.TagVelnotro = TagVelnotro + ".i";
		}

	        #endregion

		#region Language Support	
		/// <summary>
		/// It is responsible for customizing texts under current Language.
		/// </summary>
		public override void AssignProperTexts() {
			SetButtonText();
		}
		
		void SetButtonText()
		{
			string suffix = IsInReset ? ".r" : ".s";
			_setIntervalButton.Text = GetLocalizedString(TagVelnotro + suffix);
		}
		#endregion


	}
}
