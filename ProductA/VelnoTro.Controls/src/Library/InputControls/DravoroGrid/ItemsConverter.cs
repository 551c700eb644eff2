/*
 * Converts between option tags and their localized titles for a grid, using the group's item list,
 * which is read once at construction.
 */
using System;
using GridInput;
using VelnoTro.Local;

namespace VelnoTro.Library.InputControls.DravoroGrid
{
    class ItemsConverter : IConverter
    {
        public string GroupTag { get; set; }
        public string ModuleTag { get; set; }

        private string _OptionsTags = "";
        public string OptionsTags
        {
            get
            {
                return _OptionsTags;
            }
        }

        public ItemsConverter(string ArgGroupTag, string ArgModuleTag)
        {
            GroupTag = ArgGroupTag;
            ModuleTag = ArgModuleTag;
            _OptionsTags = TEXT.GetParameter(GroupTag, "Items", ArgModuleTag).Trim();
        }

        #region IConvertor Members

        public string ConvertVal(Object value)
        {

            var valstr = value as string;
            var title = TEXT.GetProperFieldAttribute(GroupTag, valstr, ModuleTag);
            // Falls back to the raw tag when no valid translation exists; a value that is not a
            // string becomes null.
            if (TEXT.IsValidTranslation(title)) { return title; }
            return valstr;
        }

        public object ConvertStr(string display)
        {
            // Reverse lookup: the first tag whose title equals the displayed text wins, and "-1"
            // is returned when no title matches or there are no tags.
            if (_OptionsTags != "")
            {
                string[] optionstagslist = OptionsTags.Split();
                foreach (var optiontag in optionstagslist)
                {
                    var optiontitle = TEXT.GetProperFieldAttribute(GroupTag, optiontag, ModuleTag);
                    if (optiontitle == display) { return optiontag; }
                }
            }
            return "-1";
        }
        #endregion
    }
}
