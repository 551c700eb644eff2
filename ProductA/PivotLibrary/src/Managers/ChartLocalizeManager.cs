/*
 * Localizes chart text through the global LabelsManager, returning the key itself when decoding
 * gives null or empty; Decode only forwards to GetLocalizedString.
 */
namespace PivotLibrary.Managers
{
    using System;

    public class ChartLocalizeManager : Out.Editable.ILocalizerV
    {
        public string GetLocalizedString(string key)
        {
            string localized = GlobalOptionManager.Instance.LabelsManager.Decode(key);
            if (!String.IsNullOrEmpty(localized))
            {
                return localized;
            }
            return key;
        }

        public string Decode(string value)
        {
            return this.GetLocalizedString(value);
        }
    }
}
