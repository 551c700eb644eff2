using System.Collections.Generic;

namespace PivotLibrary.Matrix
    {
    public class TextToAdd
        {
        public string Text { get; set; }
        public int Line { get; set; }
        public string StyleName { get; private set; }

        public bool FullWidth { get; set; }

        private const string _fullwidthLine = "LINE";
        private const string _fullwidthText = "TEXT";
        private const string _fullwidthStyle = "STYLE";
        private const string _fullwidth = "FULLWIDTH";

        /// <summary>
        /// Reads text-line options from an ini section. It defaults to line 1, style CELL and not
        /// full width. A non-numeric LINE throws from int.Parse.
        /// </summary>
        public TextToAdd(Dictionary<string, string> ini)
            {
            Line = 1;
            StyleName = "CELL";
            FullWidth = false;
            if (ini.ContainsKey(_fullwidthLine))
                Line = int.Parse(ini[_fullwidthLine]);
            if (ini.ContainsKey(_fullwidthText))
                Text = ini[_fullwidthText];
            if (ini.ContainsKey(_fullwidthStyle))
                StyleName = ini[_fullwidthStyle];
            if (ini.ContainsKey(_fullwidth))
                FullWidth = Out.Utils.ParseBool(ini[_fullwidth], false);
            }
        }
    }
