/*
 * Offers a fixed list of matrix sizes in a drop-down, mapping each list index to the width, height
 * and title tag stored by AddItem. Choosing an entry, whether by the user or through
 * SetDimensions, raises DimensionsChanged with that entry's size. AssignProperTexts re-localizes
 * each entry from its stored tag, and InitializeInput must create the combo box before any item is
 * added.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using VelnoTro.Core;

namespace VelnoTro.Controls
{
	public class MatrixSizerPredefined : MatrixSizerBase
	{
		/// <summary>
		/// Keys are the indexes returned by Items.Add, so they line up with the combo box entries
		/// as long as items are added only through AddItem.
		/// </summary>
		Dictionary<int, ItemInfo> _itemSizeMap;
		
		private class ItemInfo 
		{
			internal ItemInfo (int width, int height, string titleTag)
			{
				Width = width;
				Height = height;
				TitleTag = titleTag;
			}

			public int Width { get; set; }
			public int Height { get; set; }
			public string TitleTag { get; set; }
			
		}
		
		public MatrixSizerPredefined()
		{
			_itemSizeMap = new Dictionary<int, ItemInfo>();
		}

		public override void InitializeInput()
		{
			ComboBox box = new ComboBox();
			box.DropDownStyle = ComboBoxStyle.DropDownList;
			box.SelectedIndexChanged += SelectedIndexChanged;
			ActiveInput = box;
		}
		
		void SelectedIndexChanged (object sender, EventArgs e)
		{
			ItemInfo currentDims;
			// Index -1, which means no selection, has no entry and so raises nothing.
			if (!_itemSizeMap.TryGetValue((ActiveInput as ComboBox).SelectedIndex, out currentDims))
				return;
			OnDimensionsChanged(currentDims.Width, currentDims.Height);
		}
		
		public void AddItem(int width, int height, string titleTag)
		{
			string title = GetLocalizedString(titleTag);
			int index = (ActiveInput as ComboBox).Items.Add(title);
			ItemInfo info = new ItemInfo(width, height, titleTag);
			_itemSizeMap[index] = info;
		}
		
		public override void AssignProperTexts()
		{
			base.AssignProperTexts();
			foreach(KeyValuePair<int, ItemInfo> pair in _itemSizeMap) {
				(ActiveInput as ComboBox).Items[pair.Key] = GetLocalizedString(pair.Value.TitleTag);
			}
		}
		
		public override void SetDimensions(int width, int height)
		{
			bool selectionApplied = false;
			foreach(KeyValuePair<int, ItemInfo> pair in _itemSizeMap) {
				if (pair.Value.Width == width && pair.Value.Height == height) {
					(ActiveInput as ComboBox).SelectedIndex = pair.Key;
					selectionApplied = true;
					break;
				}
			}
			if (!selectionApplied)
				(ActiveInput as ComboBox).SelectedIndex = -1;
		}
	}
}
