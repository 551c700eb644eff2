/*
 * Holds the colors used for output messages, tables, table groups, conditions and the generate
 * button, and returns them by VelnotroColorItem through GetColorItem. The static constructor runs
 * once before first use. It reads the name of the color section from section OPTIONS, key PALETTE,
 * with COLORS as the default. It then replaces most field defaults with color names read from that
 * section through Configuration. The not-feasible and group colors are never read there and keep
 * their built-in values.
 */
using System;
using VelnoTro.Config;
using System.Drawing;

namespace VelnoTro.Core.Config
{
    public static class AColor
    {
        /// <summary>
        /// Name of the configuration section that holds the color keys. It is set first in the
        /// static constructor because both readers use it.
        /// </summary>
        static string colorsSection;

        /// <summary>
        /// These initializers run before the static constructor body, so each field holds its
        /// built-in color until that body overwrites it.
        /// </summary>
        public static readonly Color Condition_BG = Color.Khaki;
        public static readonly Color Hint_FG = Color.Silver;
        public static readonly Color GroupPartiallySelected_FG = Color.Black;
        public static readonly Color GenerateButtonFace = Color.PapayaWhip;
        public static readonly Color Table_Feasible_FG = SystemColors.ControlText;
        public static readonly Color Table_Feasible_BG = SystemColors.Window;

        public static readonly Color Table_Selected_FG = SystemColors.ControlText;
        public static readonly Color Table_Selected_BG = SystemColors.Window;

        public static readonly Color Table_NotFeasible_FG = SystemColors.GrayText;
        public static readonly Color Table_NotFeasible_BG = SystemColors.Window;

        public static readonly Color Colors_Tables_Group_FG = SystemColors.ControlText;
        public static readonly Color Colors_Tables_Group_BG = SystemColors.Window;

        public static readonly Color Table_OK_FG = Color.Black;
        public static readonly Color Table_Error_FG = Color.Red;

        public static readonly Color MsgGreen = Color.Green;
        public static readonly Color MsgYellow = Color.Gold;
        public static readonly Color MsgRed = Color.Red;
        public static readonly Color MsgWhite = Color.White;
        public static readonly Color MsgCyan = Color.Gray;
        public static readonly Color MsgBackground = Color.Black;

        private static string ReadStringValue(string s, string k, string d)
        {
            // Passes section, key and default straight to Configuration.ReadStringValue.
            return Configuration.ReadStringValue(s, k, d);
        }

        private static Color ReadColor(string key, string C)
        {
            // The default is itself a color name such as "Khaki", so a missing key and a
            // configured name both go through Color.FromName.
            string c = ReadStringValue(colorsSection, key, C);
            Color color = Color.FromName(c);
            return color;
        }

        private static void ReadSysColor(string key, ref Color C)
        {
            string c = ReadStringValue(colorsSection, key, "");
            // Only a non-empty configured name replaces the color. When the key is absent or
            // empty, the SystemColors value from the field initializer remains.
            if (!String.IsNullOrEmpty(c)) { C = Color.FromName(c); }
        }

        static AColor()
        {
            // Must run before the ReadColor and ReadSysColor calls below, because they look up
            // their keys in this section.
            colorsSection = ReadStringValue("OPTIONS", "PALETTE", "COLORS");
            Condition_BG = ReadColor("BG_TBL_CONDITION", "Khaki");
            Hint_FG = ReadColor("FG_HINT", "Silver");
            GroupPartiallySelected_FG = ReadColor("FG_GRP_PRTSEL", "Black");
            GenerateButtonFace = ReadColor("BG_BTN_GEN", "PapayaWhip");
            Table_OK_FG = ReadColor("FG_TBL_OK", "Black");
            Table_Error_FG = ReadColor("FG_TBL_ERR", "Red");
            MsgGreen = ReadColor("FG_OUT_TXT", "Green");
            MsgYellow = ReadColor("FG_OUT_RES", "Gold");
            MsgRed = ReadColor("FG_OUT_ERR", "Red");
            MsgWhite = ReadColor("FG_OUT_INP", "White");
            MsgCyan = ReadColor("FG_OUT_DBG", "Gray");
            MsgBackground = ReadColor("BG_OUT", "Black");
            // These four use ReadSysColor, so they keep their SystemColors values unless the key
            // holds a name.
            ReadSysColor("FG_TBL_SELECTED", ref Table_Selected_FG);
            ReadSysColor("BG_TBL_SELECTED", ref Table_Selected_BG);
            ReadSysColor("FG_TBL_FEASIBLE", ref Table_Feasible_FG);
            ReadSysColor("BG_TBL_FEASIBLE", ref Table_Feasible_BG);
        }

        public static Color GetColorItem(VelnotroColorItem Item)
        {
          // Several enum members map to the same field; for example, GroupFG and TableName both
          // return Colors_Tables_Group_FG. Changing one field therefore changes every item mapped
          // to it.
          switch (Item)
          {
            case VelnotroColorItem.OutputBG:
              return MsgBackground;
            case VelnotroColorItem.OutputDebug:
              return MsgCyan;
            case VelnotroColorItem.OutputInput:
              return MsgWhite;
            case VelnotroColorItem.OutputError:
              return MsgRed;
            case VelnotroColorItem.OutputResult:
              return MsgYellow;
            case VelnotroColorItem.OutputText:
              return MsgGreen;

            case VelnotroColorItem.Table_ErrorFG:
              return Table_Error_FG;
            case VelnotroColorItem.Table_FeasibleBG:
              return Table_Feasible_BG;
            case VelnotroColorItem.Table_FeasibleFG:
              return Table_Feasible_FG;
            case VelnotroColorItem.Table_NotFeasibleBG:
              return Table_NotFeasible_BG;
            case VelnotroColorItem.Table_NotFeasibleFG:
              return Table_NotFeasible_FG;
            case VelnotroColorItem.Table_OKFG:
              return Table_OK_FG;
            case VelnotroColorItem.Table_SelectedBG:
              return Table_Selected_BG;
            case VelnotroColorItem.Table_SelectedFG:
              return Table_Selected_FG;

            case VelnotroColorItem.GroupBG:
              return Colors_Tables_Group_BG;
            case VelnotroColorItem.GroupFG:
              return Colors_Tables_Group_FG;
            case VelnotroColorItem.GroupPartiallySelected:
              return GroupPartiallySelected_FG;

            case VelnotroColorItem.ConditionBG:
              return Condition_BG;
            case VelnotroColorItem.GenerateButtonFace:
              return GenerateButtonFace;

            // The tables tree names its items after the node's state.
            case VelnotroColorItem.TableName:
              return Colors_Tables_Group_FG;
            case VelnotroColorItem.TableName_Bk:
              return Colors_Tables_Group_BG;
            case VelnotroColorItem.TableName_GroupPartial:
              return GroupPartiallySelected_FG;
            case VelnotroColorItem.TableName_Bk_Conditional:
              return Condition_BG;
            case VelnotroColorItem.TableName_Feasible:
              return Table_Feasible_FG;
            case VelnotroColorItem.TableName_Bk_Feasible:
              return Table_Feasible_BG;
            case VelnotroColorItem.TableName_Infeasible:
              return Table_NotFeasible_FG;
            case VelnotroColorItem.TableName_Bk_Infeasible:
              return Table_NotFeasible_BG;
            case VelnotroColorItem.TableName_Selected:
              return Table_Selected_FG;
            case VelnotroColorItem.TableName_Bk_Selected:
              return Table_Selected_BG;
            case VelnotroColorItem.TableName_ComputedDone:
              return Table_OK_FG;
            case VelnotroColorItem.TableName_ComputedSquare:
              return Table_Error_FG;
          }
          // Any VelnotroColorItem not listed above returns green.
          return Color.Green;
        }
    }
}
