using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using VelnoTro.Controls;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Utils;

namespace VelnoTro.Lib.Data
{
	public delegate void DatasetIndexHandler(int index);

	/// <summary>
	/// The datasets of one data pane (one collection id of a module): adds and removes files,
	/// keeps their labels, works out the variables common to all of them and hands those to the
	/// module's variable inputs through VariablesDispatcher.
	/// </summary>
	public class DatasetsContainer : IEnumerable<IVelnotroFile>
	{
		private readonly List<IVelnotroFile> _files = new List<IVelnotroFile>();
		private readonly string _moduleTag = InputsDispatcher.GetActiveModuleTag();
		private MetaVariablesCollection _commonMeta;

		public event DatasetIndexHandler ItemLabelChanged;
		public event DatasetIndexHandler AfterDeleteItem;
		public event EventHandler CountChanged;
		public event EventHandler ItemAdded;
		public event EventHandler CodePageChanged;

		public string CollectionID { get; set; } = string.Empty;
		public bool ShowFullPaths { get; set; }

		/// <summary>
		/// True when the last change of the list added a file, false when it removed one.
		/// </summary>
		public bool LastFileOperation { get; private set; }

		public IVelnotroFile this[int index] { get { return _files[index]; } }
		public int Count { get { return _files.Count; } }

		public IEnumerator<IVelnotroFile> GetEnumerator() { return _files.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		public static string GetShadowNameI(int i, string collectionID)
		{
			return string.Format("data{0}_{1}.dta", collectionID, i);
		}

		public void Add(IVelnotroFile file)
		{
			_files.Add(file);
			LastFileOperation = true;
			RefreshCommonVars();
			ItemAdded?.Invoke(this, EventArgs.Empty);
			CountChanged?.Invoke(this, EventArgs.Empty);
		}

		public void RemoveAt(int index)
		{
			_files.RemoveAt(index);
			LastFileOperation = false;
			AfterDeleteItem?.Invoke(index);
			CountChanged?.Invoke(this, EventArgs.Empty);
		}

		public IDataset CoreData(int index)
		{
			return index >= 0 && index < _files.Count ? _files[index].CoreData : null;
		}

		public IDataset FirstCoreData { get { return CoreData(0); } }

		public void SetItemLabel(int index, string label)
		{
			_files[index].Label = label;
			ItemLabelChanged?.Invoke(index);
		}

		public void SetCodePageTo(int codePage)
		{
			foreach (var f in _files)
			{
				f.CodePage = codePage;
				f.RefreshInfoFromShadow();
			}
			ResetStoredCommonMeta();
			RefreshCommonVars();
			CodePageChanged?.Invoke(this, EventArgs.Empty);
		}

		public int GetDatasetIndex(string fileName)
		{
			return _files.FindIndex(f => string.Equals(f.UserVisibleFN, fileName, StringComparison.OrdinalIgnoreCase));
		}

		public bool IsNotInTheListYet(string fileName)
		{
			return GetDatasetIndex(fileName) < 0;
		}

		public bool IsAcceptableFile(string fileName)
		{
			// The kinds the open dialog offers: Stata, SPSS (converted) and tab-delimited text (converted).
			return File.Exists(fileName) && Array.IndexOf(new[] { ".dta", ".sav", ".sys", ".txt" }, Path.GetExtension(fileName).ToLowerInvariant()) >= 0;
		}

		public List<string> GetOriginalDatasetNames()
		{
			return _files.ConvertAll(f => f.UserVisibleFN);
		}

		public string[] GetShadowDatasetNames()
		{
			return _files.ConvertAll(f => f.ShadowCopyFN).ToArray();
		}

		public bool HasDataTransformations()
		{
			return _files.Exists(f => f.GenerateVariablesProgram.Count > 0);
		}

		/// <summary>
		/// Label, path and (where any file has one) data-management program of every file, each
		/// UU-encoded and tab-separated, as FileListSettings reads them back.
		/// </summary>
		public string GetStringValue()
		{
			bool extended = HasDataTransformations();
			var sb = new StringBuilder();
			foreach (var f in _files)
			{
				sb.Append(UFormat.UUEncode(f.Label)).Append('\t').Append(UFormat.UUEncode(f.UserVisibleFN)).Append('\t');
				if (extended)
					sb.Append(UFormat.UUEncode(string.Join("\t", f.GenerateVariablesProgram.ToArray()))).Append('\t');
			}
			return sb.ToString().TrimEnd('\t');
		}

		public string FileDescription(int index)
		{
			var f = _files[index];
			return string.Format("{0}: {1} ({2} obs, {3} vars)", f.Label, f.UserVisibleFN, f.Nobs, f.Nvars);
		}

		/// <summary>
		/// The file's path (or name) shortened with an ellipsis to fit the column.
		/// </summary>
		public string GetItemText(int row, int colWidth, DataGridView grid)
		{
			string text = ShowFullPaths ? _files[row].UserVisibleFN : Path.GetFileName(_files[row].UserVisibleFN);
			string shown = text;
			int cut = 1;
			while (TextRenderer.MeasureText(shown, grid.Font).Width > colWidth && cut < text.Length)
			{
				int keep = text.Length - cut++;
				shown = "..." + text.Substring(text.Length - keep);
			}
			return shown;
		}

		public bool IsCommonVar(string varName)
		{
			return _commonMeta != null && _commonMeta.ContainsVariableNamed(varName);
		}

		public void ResetStoredCommonMeta()
		{
			_commonMeta = null;
		}

		/// <summary>
		/// The variables present in every file of the pane.
		/// </summary>
		public void RefreshCommonVars()
		{
			MetaVariablesCollection common = null;
			foreach (var f in _files)
			{
				var meta = new MetaVariablesCollection();
				meta.Items.AddRange(f.CoreData.GetAllVariables());
				common = common == null ? meta : MetaVariablesCollection.Intersect(common, meta);
			}
			_commonMeta = common;
		}

		public void RefreshVariablesInControls()
		{
			VariablesDispatcher.SetCollection(_moduleTag, CollectionID, _commonMeta);
		}
	}
}
