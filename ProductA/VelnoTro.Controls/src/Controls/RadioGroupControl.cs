/*
 * A user control that turns a whitespace-separated list of item tags into a row or column of radio
 * buttons. Each button is labelled through localization and holds its index as an
 * invariant-culture string in its Tag. Setting Tag_VelnoTro drives the whole build: the list is
 * read under the creation-time module tag, the buttons are generated and labelled, and the first
 * item is checked. Checking a button raises SelectionChanged with its index, and StringValue maps
 * the checked index back to its item tag. _Resize keeps the buttons at a shared width and, when
 * auto-sizing, pins the control to the size the buttons need.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using VelnoTro.Core;
using VelnoTro.Local;

namespace VelnoTro.Controls
{
	public partial class RadioGroupControl : UserControl
	{
	    private int _lastWidth = 120;
	    /// <summary>
	    /// Height of a freshly created RadioButton, used as the height of one row in
	    /// GetDesiredGroupSize.
	    /// </summary>
	    private readonly int _defaultRadioButtonHeight = -1;

	    internal event RadioGroupSelectionChange SelectionChanged;
		#region Data members
		private string[] _items;
		private RadioButton[] _buttons;
		private string _moduleTag;
		private string _tag;
	    private string _parentModuleTagAtCreation;
        #endregion Data members

        #region Constructor & initialization
        public RadioGroupControl()
		{
            ParentModuleTagAtCreation = InputsDispatcher.GetActiveModuleTag();
            var rd = new RadioButton();
			_defaultRadioButtonHeight = rd.Height;
			InitializeComponent();
			ButtonsPanel.Margin = new Padding(0);
			ButtonsPanel.Padding = new Padding(0);
		}
		#endregion Constructor & initialization

		#region Working with items
		private void SetItems(string[] s)
		{
			_items = s;
			GenerateRadioButtons();
			LocalizeRadioButtons();
		}

	    public string[] GetItems()
		{
			return _items;
		}

		private string ItemTags
		{
			get
			{
				try
				{
					var items = GetItems();
					var sb = new StringBuilder();
					// Joins the items with single spaces; while _items is still null the loop
					// throws, and the catch yields an empty string.
					foreach (var item in items)
						sb.Append(" " + item);
					return sb.ToString().Trim();
				}
				catch
				{
					return string.Empty;
				}
			}
			set
			{
				// Surrounding whitespace is trimmed before splitting on whitespace, so "  a b "
				// gives the items a and b; any exception while the buttons are built is swallowed.
				var is_entry = value.Trim().Split();
				try
				{
					SetItems(is_entry);
				}
				catch
				{
				}
			}
		}
		#endregion Working with items

		#region Working with radio buttons
		private void GenerateRadioButtons()
		{
			_buttons = new RadioButton[_items.Length];

			for (int i = 0; i < _items.Length; i++)
			{
				_buttons[i] = new RadioButton
				{
					Padding = new Padding(0),
					Margin = new Padding(6, 0, 0, 0),
				};
				ButtonsPanel.Controls.Add(_buttons[i]);
				_buttons[i].Text = _items[i];
				// MouseEnter and CheckedChanged parse this index string back to find the item; for
				// example, the third button gets "2".
				_buttons[i].Tag = i.ToString(CultureInfo.InvariantCulture);
                _buttons[i].CheckedChanged += RadioGroupControlCheckedChanged;
				_buttons[i].MouseEnter += RadioGroupControlMouseEnter;
				_buttons[i].MouseLeave += RadioGroupControlMouseLeave;
			} // for
			_Resize();
		}

		private static void RadioGroupControlMouseLeave(object sender, EventArgs e)
		{
			AbstractInputContainer.GetModulesDispatcher().GetCurrentModule().SetStatusText(string.Empty);
		}

		private void RadioGroupControlMouseEnter(object sender, EventArgs e)
		{
			string hint;
		    var sas = ((RadioButton)sender).Tag.ToString();
			int idx;
			if (int.TryParse(sas, out idx))
			{
				// Hints are looked up under "<group tag>.<item tag>" with the module tag set
				// through SetModuleTag.
				var tag = Tag_VelnoTro + "." + _items[idx];
				hint = TEXT.GetProperFieldAttribute(tag, "hint", _moduleTag);
			}
			else
			{
				hint = string.Empty;
			}
			AbstractInputContainer.GetModulesDispatcher().GetCurrentModule().SetStatusText(hint);
		}

		public void SetModuleTag(string moduleTag)
		{
			_moduleTag = moduleTag;
		}
		#endregion Working with radio buttons

		#region Localization
		/// <summary>
		/// Should be performed after items assigned
		/// </summary>
		public void LocalizeRadioButtons()
		{
            if (null == Tag_VelnoTro) return;
            if (null == _items) return;
            // Labels use the dispatcher's active module tag, not _moduleTag. The loop indexes
            // _buttons by item position, so it relies on GenerateRadioButtons having built one
            // button per item.
            var moduleTag = VariablesDispatcher.ActiveModuleTag;
			var tag_velnotro = Tag_VelnoTro;
			for (int i = 0; i < _items.Length; i++)
			{
				var tag = tag_velnotro + "." + _items[i];
				var code = TEXT.GetProperFieldAttribute(tag, "label", moduleTag);
				_buttons[i].Text = code;
			}
		}

	    public string Tag_VelnoTro
		{
			get { return _tag; }
			set
			{
				_tag = value;
                Tag = value;
				SetItemsByTag();
			}
		}

	    public string ParentModuleTagAtCreation
	    {
	        get { return _parentModuleTagAtCreation; }
	        set
	        {
	            _parentModuleTagAtCreation = value;
	            if (string.IsNullOrEmpty(value))
	            {
	                var now = DateTime.Now.ToShortTimeString();
	                System.Diagnostics.Trace.WriteLine("Empty module tag for control: " + Tag_VelnoTro + " " + now);
	            }
	        }
	    }

	    private void SetItemsByTag()
		{
            // An empty tag gives an empty item string before the relabelling and default selection
            // run.
            ItemTags = !string.IsNullOrEmpty(Tag_VelnoTro) ? TEXT.GetParameter(Tag_VelnoTro, "Items", ParentModuleTagAtCreation) : string.Empty;
			LocalizeRadioButtons();
			SetDefaultValue();
		}

		private void SetDefaultValue()
		{
			if (ItemTags != null)
			{
				SetStringValue(_items[0]);
			}
		}
		#endregion Localization

		#region Event handlers
        private void RadioGroupControlCheckedChanged(object sender, EventArgs e)
		{
            var rb = sender as RadioButton;
			// CheckedChanged fires both for the button being unchecked and for the one being
			// checked; only the checked one raises SelectionChanged, so each change is reported
			// once.
			if (rb.Checked)
			{
				OnSelectionChange(this, Convert.ToInt32((sender as Control).Tag));
			}
		}

        private void OnSelectionChange(RadioGroupControl radioGroupControl, int newButtonIndex)
        {
            var ev = SelectionChanged;
		    if (null != ev) ev(newButtonIndex);
		}
		#endregion Event handlers

		#region Orientation and dimensionality
		public FlowDirection ButtonsFlow
		{
			get
			{
				return ButtonsPanel.FlowDirection;
			}
			set
			{
				// Wrapping is turned off so the buttons stay on one line along the flow, which
				// matches GetDesiredGroupSize multiplying only one dimension.
				ButtonsPanel.WrapContents = false;
				ButtonsPanel.FlowDirection = value;
				_Resize();
			}
		}

		public override bool AutoSize
		{
			get
			{
				return base.AutoSize;
			}
			set
			{
				base.AutoSize = value;
				_Resize();
			}
		}
        
        public void _Resize()
        {
            // With auto-size, every button gets _lastWidth and the control is pinned by equal
            // minimum, maximum and current size. Otherwise the current width is split evenly: for
            // example, 300 pixels over 4 buttons gives 75 each, and any remainder from integer
            // division is left unused.
            if (AutoSize)
            {
                if (_buttons != null)
                    for (var i = 0; i < _buttons.Length; i++)
                        _buttons[i].Width = _lastWidth;
                var size = GetDesiredGroupSize();
                MinimumSize = size;
                MaximumSize = size;
                Size = size;
            }
            else
            {
                if (_buttons != null)
                {
                    int w = Width / _buttons.Length;
                    for (int i = 0; i < _buttons.Length; i++)
                        _buttons[i].Width = w;
                }
            }
        }

		private Size GetDesiredGroupSize()
		{
			int height = _defaultRadioButtonHeight;
			int width = _lastWidth;
			if (_items != null)
			{
				// Vertical flows stack rows, while horizontal flows place buttons side by side: 3
				// items at the default width 120 give 120 wide by three rows for TopDown, or 360
				// wide by one row for LeftToRight.
				if (ButtonsFlow == FlowDirection.TopDown | ButtonsFlow == FlowDirection.BottomUp)
					height *= _items.Length;
				else
					width *= _items.Length;
			}
			Size size = new Size(width, height);
			return size;
		}

		public int ButtonWidth { get { return _lastWidth; } }

		public void SetWidth(int w)
		{
			_lastWidth = w;
			_Resize();
		}
		#endregion Orientation and dimensionality

		#region Value routines
		[System.ComponentModel.Browsable(false)]
		public string StringValue
		{
			get
			{
				int idx = SelectedItemIndex;
				// When nothing is checked, the value is an empty string.
				return idx >= 0 ? _items[idx] : string.Empty;
			}
		}

		public void SetStringValue(string v)
		{
			var idx = -1;
			if (!(null == _items))
			{
				if (_items.Length > 0)
				{
                    var ga = new System.Collections.Generic.List<string>(_items);
					idx = ga.IndexOf(v);
				}
			}
			// An unknown value or missing items leave the current selection unchanged.
			if (-1 == idx) return;

			if (null == _buttons)
			{
				throw new Exception("SetStringValue on RadioGroupControl have received an invalid index");
			}
			try
			{
				// Checking the button unchecks its siblings in the panel and raises
				// CheckedChanged, so SelectionChanged fires for a selection made in code as well.
				_buttons[idx].Checked = true;
			}
			catch {}
		}

		public int SelectedItemIndex
		{
			get
			{
				// The result is the index of the first checked button, or -1 when none is checked
				// or no buttons exist.
				if (null == _buttons) return -1;
				for (int i = 0; i < _buttons.Length; i++) if (_buttons[i].Checked) return i;
				return -1;
			}
		}

		#endregion Value routines
	}
}
