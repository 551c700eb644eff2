/*
 * Produces display titles and descriptions for tree nodes. A leaf uses its table's translated name
 * or its custom title, plus a localized description. A group is looked up by its NodeTag in the
 * module's "_TREE" section of the language resources.
 */
using System;
using System.IO;

using VelnoTro.Core.Interfaces;
using VelnoTro.Core.Tables;
using VelnoTro.Local;
using VelnoTro.Utils;


namespace VelnoTro.Modules
{
	internal class NodeLocalizer
	{
		public string NodeLocalizedTitle(ILogicalNode node)
		{
			if (!node.IsAGroup)
				return GetTableLocalizedName(node.ModuleName, node.Table);
			else
				return GetGroupLocalizedName(node);
		}

		public string GetLocalNodeDescription(ILogicalNode node)
		{
			if (!node.IsAGroup)
				return GetLocalTableDescription(node);
			else
				return GetLocalGroupDescription(node.ModuleName, node.NodeTag);
		}

		private string GetLocalGroupDescription(string moduleTag, string groupTag)
		{
			string resFile;
			string moduleSF;

			// Reads "<group>_DESC" from section "<module>_TREE" in the file for the current
			// language, e.g. VelnoTro_ENG.ini.
			resFile = VelnoTro.VelnoTro_Session.FileInAdamFolder("INI" + System.IO.Path.DirectorySeparatorChar + "velnotro_" + VelnoTro.Config.Configuration.GetVelnoTroLanguage() + ".ini", moduleTag);
			moduleSF = moduleTag + "_TREE";

			cIni INI = new cIni(resFile);
			string result = INI.ReadValue(moduleSF, groupTag + "_DESC");

			// If the current language has no valid text, the English file is tried; if that also
			// fails, the result is an empty string.
			if (VelnoTro.Local.TEXT.IsValidTranslation(result))
				return result;
			else
			{
				resFile = VelnoTro.VelnoTro_Session.FileInAdamFolder("INI" + System.IO.Path.DirectorySeparatorChar + "velnotro_ENG.ini", moduleTag);
				INI = new cIni(resFile);
				result = INI.ReadValue(moduleSF, groupTag + "_DESC");
				if (VelnoTro.Local.TEXT.IsValidTranslation(result))
					return result;
			}


			return System.String.Empty;
		}

		private string GetLocalTableDescription(ILogicalNode node)
		{
			// The description is the table title, a blank line, and then the localized description
			// text.
			return GetTableLocalizedName(node.ModuleName, node.Table) + System.Environment.NewLine + System.Environment.NewLine + TEXT.GetLocalizedDescription(node.ModuleName, node.Table.TableProperties.Name);
		}


		private string GetGroupLocalizedName(ILogicalNode node)
		{
			// The group title key is the node tag inside section "<module>_TREE".
			string moduleSF = node.ModuleName + "_TREE";
			string result = TEXT.GetModularValue(node.ModuleName, "velnotro", moduleSF, node.NodeTag);
			return result;
		}

		private string GetTableLocalizedName(string moduleName, IVelnotroTable table)
		{
			// A custom title is shown exactly as stored, with no translation lookup.
			if (!table.TableProperties.CustomFlag)
				return TEXT.GetProperTableName(moduleName, table.TableProperties.Name);
			else
				return table.TableProperties.CustomTitle;
		}
	}
}
