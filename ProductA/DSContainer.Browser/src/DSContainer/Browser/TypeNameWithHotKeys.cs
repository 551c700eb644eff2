/*
 * Extends a type name with a keyboard shortcut and two display strings: one puts the shortcut
 * after the name for left-to-right layout, the other puts it before for right-to-left. A static
 * helper builds a map from six variable types (byte, int, long, float, double, string) to these
 * decorated names on first read. Each base name comes from VariableTypeHelper.VarTypeNameMap, and
 * later reads return the same dictionary.
 */
using System.Collections.Generic;
using DSContainer.Core.Variables;

namespace DSContainer.Browser
{
    public class TypeNameWithHotKeys : TypeName
    {
        public string HotKey { get; private set; }
        public string NameWithHotKeyRightToLeft { get; private set; }
        public string NameWithHotKeyLeftToRight { get; private set; }

        public TypeNameWithHotKeys(TypeName typeName, string hotKey) :
            base(typeName.VariableType, typeName.Name)
        {
            HotKey = hotKey;
            // The base name goes through its string conversion, so a name shown as X with "Alt+I"
            // becomes "X (Alt+I)" here and "(Alt+I) X" below.
            NameWithHotKeyLeftToRight = string.Format("{0} ({1})", typeName, hotKey);
            NameWithHotKeyRightToLeft = string.Format("({0}) {1}", hotKey, typeName);
        }        
    }

    public static class VarTypeWithHotKeysHelper
    {
        private static Dictionary<VariableType?, TypeNameWithHotKeys> _varTypeNameWithHotKeysMap;

        public static Dictionary<VariableType?, TypeNameWithHotKeys> VarTypeNameWithHotKeysMap
        {
            get
            {
                // The map is filled completely before it is returned, so a caller's first read
                // already sees all six entries.
                if (_varTypeNameWithHotKeysMap == null)
                {
                    _varTypeNameWithHotKeysMap = new Dictionary<VariableType?, TypeNameWithHotKeys>();
                    AddVarWithHotKey(VariableType.Byte, "Alt+B");
                    AddVarWithHotKey(VariableType.Int, "Alt+I");
                    AddVarWithHotKey(VariableType.Long, "Alt+L");
                    AddVarWithHotKey(VariableType.Float, "Alt+F");
                    AddVarWithHotKey(VariableType.Double, "Alt+D");
                    AddVarWithHotKey(VariableType.String, "Alt+S");
                }
                return _varTypeNameWithHotKeysMap;
            }
        }

        private static void AddVarWithHotKey(VariableType varType, string hotKey)
        {
            // The indexer assignment replaces any existing entry for the type rather than throwing
            // on a repeat.
            _varTypeNameWithHotKeysMap[varType] = new TypeNameWithHotKeys(VariableTypeHelper.VarTypeNameMap[varType], hotKey);
        }
    }
}
