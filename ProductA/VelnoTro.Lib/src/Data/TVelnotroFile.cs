using System.Collections.Generic;
using System.IO;
using System.Net;
using DSContainer.Browser.Managers;
using DSContainer.Core;
using DSContainer.Calculators;
using DSContainer.Core.Variables;
using DSContainer.Core.VelnoTro;
using VelnoTro.Config;
using VelnoTro.Core.Interfaces;
using VelnoTro.Library;
using VelnoTro.Utils;

namespace VelnoTro.Lib.Data
{
	/// <summary>
	/// A dataset of the data pane: the user's file, the shadow copy the program works on, its
	/// label, the header of the shadow (variables, observations) and the data management applied
	/// to it (GenerateVariablesProgram, replayed by CreateVars).
	/// </summary>
	public class TVelnotroFile : IVelnotroFile, IDataset
	{
		private Container _header;

		public TVelnotroFile(string fileName, string shadowCopyFN, string label, ProgressDisplay progress)
		{
			UserVisibleFN = fileName;
			DownloadFN = fileName.IsWebFile() ? Download(fileName) : fileName;
			ShadowCopyFN = shadowCopyFN;
			Label = label;
			CodePage = Configuration.LabelCodePage;
			GenerateVariablesProgram = new GenerateVariablesProgram();
			// SPSS and tab-delimited text files are converted into the .dta shadow; a conversion
			// that writes nothing leaves no older shadow behind.
			string kind = Path.GetExtension(fileName).ToLowerInvariant();
			if (kind != ".dta") UFile.SafeDelete(shadowCopyFN);
			if (kind == ".sav" || kind == ".sys") SPSSSYSConverter.Convert(DownloadFN, shadowCopyFN);
			else if (kind == ".txt") TabTextConverter.Convert(DownloadFN, shadowCopyFN);
			else
			{
				// A file that is no dataset throws here, before the copy can replace a working copy.
				ContainerFacade.LoadHeader(DownloadFN, CodePage);
				File.Copy(DownloadFN, shadowCopyFN, true);
			}
			RefreshInfoFromShadow();
		}

		/// <summary>
		/// A web dataset is downloaded into a temporary file, with the login the settings hold.
		/// </summary>
		private static string Download(string url)
		{
			string local = UFile.MyGetTempFileName("WEBDATA");
			using (WebClient wc = UInternet.GetNewWebClient())
			{
				if (Configuration.Login != string.Empty)
					wc.Credentials = new NetworkCredential(Configuration.Login, Configuration.Password);
				wc.DownloadFile(url, local);
			}
			return local;
		}

		public IDataset CoreData { get { return this; } }
		public string UserVisibleFN { get; private set; }
		public string ShadowCopyFN { get; set; }
		public string DownloadFN { get; private set; }
		public string Label { get; set; }
		public long Disksize { get; private set; }
		public int ReqMemoryKB { get { return (int)(Disksize / 1024) + 1; } }
		public int ReqMemoryOpenKB { get { return 2 * ReqMemoryKB; } }
		public int Nobs { get { return _header.HeaderCount; } }
		public int Nvars { get { return _header.VarCount; } }
		public int CodePage { get; set; }
		public GenerateVariablesProgram GenerateVariablesProgram { get; private set; }

		/// <summary>
		/// Replays the program on the shadow copy: generate, drop and label-variable lines.
		/// </summary>
		public void CreateVars()
		{
			Container c = ContainerManager.GetContainer(ShadowCopyFN, CodePage, null);
			foreach (string line in GenerateVariablesProgram)
			{
				if (line.StartsWith("generate "))
					VarGenerator.Generate(c, null, line.Substring("generate ".Length));
				else if (line.StartsWith("drop "))
					c.DropVariable(line.Substring("drop ".Length).Trim());
				else if (line.StartsWith("label variable "))
				{
					string rest = line.Substring("label variable ".Length);
					int sp = rest.IndexOf(' ');
					c.SetVarLabel(rest.Substring(0, sp), rest.Substring(sp + 1).Trim('"'));
				}
			}
			ContainerFacade.Save(c, ShadowCopyFN);
			ContainerManager.RemoveContainer(ShadowCopyFN);
			RefreshInfoFromShadow();
		}

		/// <summary>
		/// A fresh shadow from the user's file, with the program applied again.
		/// </summary>
		public void RefreshFile()
		{
			ContainerManager.RemoveContainer(ShadowCopyFN);
			File.Copy(UserVisibleFN, ShadowCopyFN, true);
			if (GenerateVariablesProgram.Count > 0) CreateVars();
			else RefreshInfoFromShadow();
		}

		/// <summary>
		/// The shadow becomes the user's file of this dataset (the program is now part of it).
		/// </summary>
		public void KeepShadow()
		{
			UserVisibleFN = ShadowCopyFN;
			GenerateVariablesProgram.Clear();
		}

		public void RefreshInfoFromShadow()
		{
			Disksize = new FileInfo(ShadowCopyFN).Length;
			_header = ContainerFacade.LoadHeader(ShadowCopyFN, CodePage);
		}

		public bool DoesVarExist(string name) { return _header.DoesVarExist(name); }
		public VariableType GetVarType(string name) { return _header.GetVarType(name); }
		public string[] VarNames { get { return _header.VarNames; } }
		public int VarCount { get { return _header.VarCount; } }

		public IList<IVariable> GetAllVariables()
		{
			var result = new List<IVariable>();
			for (int i = 0; i < _header.VarCount; i++) result.Add(GetVariable(i));
			return result;
		}

		public int GetVarIndexByName(string name)
		{
			return _header.GetVarIndex(name);
		}

		public IVariable GetVariable(int index)
		{
			string name = _header.VarNames[index];
			return new DatasetVariable(name, (byte)_header.GetVarType(name), _header.GetVarLabel(name) ?? string.Empty);
		}

		private class DatasetVariable : IVariable
		{
			public DatasetVariable(string name, byte type, string label)
			{
				VarName = name;
				VarType = type;
				VarLabel = label;
			}

			public string VarName { get; private set; }
			public byte VarType { get; private set; }
			public string VarLabel { get; private set; }

			public VarLogicalType LogicalType
			{
				get
				{
					if (VarType < 245) return VarLogicalType.String;
					return VarType <= 253 ? VarLogicalType.Integer : VarLogicalType.Noninteger;
				}
			}
		}
	}
}
