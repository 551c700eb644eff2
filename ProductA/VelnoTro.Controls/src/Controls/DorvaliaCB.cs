/*
 * A combo box grid editor whose items come from a whitespace-separated list of option tags read
 * for its TagVelnotro. The items are shown as localized texts, while the string value stays the
 * option tag. Assigning TagVelnotro reloads the tags, relabels the items and selects the first
 * one. The item at index i stands for the i-th tag, and StringValue relies on that to map between
 * the selection and a tag. SelectedIndexChangedF forwards SelectedIndexChanged except while
 * NotifyAboutChanges is false.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using VelnoTro.Utils;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.Controls
{
    class DorvaliaCB: ComboBox, IGridEditor, ITaggedInput
	{
		protected bool NotifyAboutChanges = true;

#region Constructor
		public DorvaliaCB()
		{
            // The module tag is captured once here: LoadItems reads the item list under this tag,
            // whereas LocalizeItems uses whatever module is active when it runs.
            ParentModuleTagAtCreation = InputsDispatcher.GetActiveModuleTag();
			SelectedIndexChanged += DorvaliaCB_SelectedIndexChanged;
		}

		public event EventHandler SelectedIndexChangedF;
		private void DorvaliaCB_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!NotifyAboutChanges) return;
			var ev = SelectedIndexChangedF;
			if (null != ev) ev(sender, e);
		}
#endregion Constructor

		#region IGridEditor Members

		public void OnKeyPressed(KeyPressEventArgs e)
		{
			// A drop-down list cannot hold typed text, so the key is ignored; otherwise the key
			// replaces the whole text and the caret moves to its end.
			if (DropDownStyle == ComboBoxStyle.DropDownList) return;
			Text = e.KeyChar.ToString();
			SelectionStart = Text.Length;
		}

		public void OnAltDown()
		{
			DroppedDown = true;
		}

		string _tagVelnotro = string.Empty;
		public string TagVelnotro
		{
			get { return _tagVelnotro; }
			set
			{
				_tagVelnotro = value;
				// Order matters: LocalizeItems and SetDefaultValue both rely on the _optionsTags
				// that LoadItems has just filled.
				LoadItems();
				LocalizeItems();
				SetDefaultValue();
			}
		}

		string _parentModuleTagAtCreation;
		public string ParentModuleTagAtCreation
		{
			get { return _parentModuleTagAtCreation; }
			set
			{
				_parentModuleTagAtCreation = value;
				if (string.IsNullOrEmpty(value))
				{
					var now = DateTime.Now.ToShortTimeString();
					Trace.WriteLine("Empty module tag for control: " + TagVelnotro + " " + now);
				}
			}
        }


		string _optionsTags;
		private string[] GetOptionsTags()
		{
			var optionsTags = _optionsTags.Split();
			return optionsTags;
		}

		private int GetIndexOfOptionTag(string value)
		{
			var oTags = new System.Collections.Generic.List<string>(GetOptionsTags());
			var n = oTags.IndexOf(value);
			return n;
		}

		public string StringValue
		{
			get
			{
				var idx = SelectedIndex;
				// Returns the tag at the selected index, or the string "-1" when nothing is
				// selected; for example, tags "low mid high" with index 2 give "high".
				return idx > -1 ? GetOptionsTags()[idx] : "-1";
			}
			set
			{
				if (string.IsNullOrEmpty(_optionsTags)) return;
				var idx = GetIndexOfOptionTag(value);
				// A tag that is not in the list falls back to the first option instead of keeping
				// the old selection.
				if (-1 == idx)
				{
					SetDefaultValue();
				}
				else
				{
					try
					{
						SelectedIndex = idx;
					}
					catch (Exception ex)
					{
						VelnoTro.Core.Utils.Log.WriteException(ex);
					}
				}
			}
		}

		public string DisplayValue { get { return SelectedIndex < 0 ? string.Empty : Items[SelectedIndex].ToString(); } }

		#endregion    

		#region ILocalized Members

        public void InitializeControl(Object arg)
        {
            TagVelnotro = (string)arg;
        }

        public void PrepareControl()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            LocalizeItems();
        }

		public void LocalizeItems()
		{
            if (null == TagVelnotro) return;
			if (string.IsNullOrEmpty(_optionsTags)) return;
            var localOptionsTags = GetOptionsTags();
			var moduleTag = InputsDispatcher.GetActiveModuleTag();
            if (moduleTag == string.Empty) return;
			// The flag is cleared while item texts are rewritten, so those changes are not
			// forwarded through SelectedIndexChangedF, and the earlier value is restored in
			// finally even if a lookup throws.
			var bRestore = NotifyAboutChanges;
			try
			{
				NotifyAboutChanges = false;
				for (int i = 0; i < localOptionsTags.Length; i++)
				{
					// Each item's text is replaced in place by its localized label, which keeps
					// index i aligned with the i-th tag.
					var code = Local.TEXT.GetProperFieldAttribute(TagVelnotro, localOptionsTags[i], moduleTag);
					Items[i] = code;
				}
			}
			finally
			{
				NotifyAboutChanges = bRestore;
			}
		}

		private void LoadItems()
		{
			Items.Clear();
			_optionsTags = string.Empty;
            if (string.IsNullOrEmpty(TagVelnotro)) return;
			_optionsTags = Local.TEXT.GetParameter(TagVelnotro, "Items", ParentModuleTagAtCreation);
			// A result of "#Items#" is treated as having no options.
			if (_optionsTags == "#Items#") _optionsTags = string.Empty;
			Items.AddRange(_optionsTags.Split());
		}

		private void SetDefaultValue()
		{
			if (_optionsTags == string.Empty) return;
			SelectedIndex = 0;
		}

		#endregion
	}
}
