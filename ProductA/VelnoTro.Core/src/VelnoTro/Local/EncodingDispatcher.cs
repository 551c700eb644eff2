/*
 * Maps the Windows ANSI code pages 1250 to 1258 to their .NET display names and builds menu items
 * for choosing one. Codes and the lazily filled Encodings array are parallel: index i of one
 * matches index i of the other. Lookups in both directions fall back to
 * Configuration.DefaultCodePage.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using VelnoTro.Config;

namespace VelnoTro.Local
{
    public static class EncodingDispatcher
    {
        public static int[] Codes
            = { 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258 };

        private static string[] _encodings;
        public static string[] Encodings
        {
            get
            {
                // Filled on first read from Encoding.GetEncoding, so a code page the runtime
                // cannot supply makes this first read throw.
                if (_encodings == null)
                {
                    _encodings = new string[Codes.Length];
                    for (int i = 0; i < Codes.Length; i++)
                    {
                        _encodings[i] = Encoding.GetEncoding(Codes[i]).EncodingName;
                    }
                }
                return _encodings;
            }
        }

        public static int GetPageByName(string name)
        {
            int result = Configuration.DefaultCodePage;
            // Scans every entry, so with a repeated name the last match wins; an unknown name
            // returns the default code page.
            for (int i = 0; i < Encodings.Length; i++)
            {
                if (Encodings[i] == name)
                {
                    result = Codes[i];
                }
            }
            return result;
        }

        public static string GetNameByPage(int codePage)
        {
            for (int i = 0; i < Encodings.Length; i++)
            {
                if (Codes[i] == codePage)
                {
                    return Encodings[i];
                }
            }
            // An unlisted code page returns the name of the default code page, not null.
            return Encoding.GetEncoding(Configuration.DefaultCodePage).EncodingName;
        }

        public static void PopulateContextMenu(ToolStripMenuItem encodingsItem, EventHandler clickHandler)
        {
            ToolStripItem[] menuItems = PopulateContextMenuItems(clickHandler);
            if (menuItems != null)
            {
                encodingsItem.DropDownItems.AddRange(menuItems);
            }
        }


        public static ToolStripItem[] PopulateContextMenuItems(EventHandler clickHandler)
        {
            // The item whose code page equals the stored FONT/FontCharSet value is checked; with
            // no stored value, the default code page is used for the comparison.
            int fontCharSet = Configuration.ReadInt32Value("FONT", "FontCharSet", Configuration.DefaultCodePage);

            List<ToolStripItem> result = new List<ToolStripItem>();
            for (int i = 0; i < Encodings.Length; i++)
            {
                // Tag carries the code page as a boxed int so the shared click handler can tell
                // which item was chosen.
                ToolStripMenuItem currItem = new ToolStripMenuItem()
                {
                    Text = Encodings[i],
                    Tag = Codes[i],
                    Checked = (Codes[i] == fontCharSet)
                };
                currItem.Click += clickHandler;
                result.Add(currItem);
            }
            return result.ToArray();
        }
    }
}
