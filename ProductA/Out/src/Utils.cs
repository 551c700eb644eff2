/*
 * Parses text settings into numbers, booleans and colours, with fallbacks used when the text
 * cannot be read.
 */
using System;
using System.Globalization;
using System.Drawing;

namespace Out
{
    public static class Utils
    {
        public static string DefaultValuesFormat = ".0000";
        
        public static double ParseDouble(string value, double defaultValue)
        {
            double val;
            if (Double.TryParse(value, out val))
                return val;

            // When the culture parse fails, whichever of '.' and ',' is not the culture's decimal
            // separator is replaced by it and parsing is retried; if that fails too, defaultValue
            // is returned.
            char ownFloatSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            char singleFloatSep = ownFloatSep == '.' ? ',' : '.';

            if (Double.TryParse(value.Replace(singleFloatSep,ownFloatSep), out val))
                return val;

            return defaultValue;
        }

        public static int ParseInt(string value, int defaultValue)
        {
            int val;
            if (int.TryParse(value, out val))
                return val;

            return defaultValue;
        }
        public static bool ParseBool(string value, bool defaultValue)
        {
            bool val;
            int intValue;
            // bool.TryParse accepts 'true' and 'false' in any case; failing that, an integer is
            // true only when positive, so '2' is true and '0' or '-1' false; anything else gives
            // defaultValue.
            if (bool.TryParse(value, out val))
                ;
            else if (Int32.TryParse(value, out intValue))
                val = intValue > 0;
            else
                val = defaultValue;

            return val;
        }

        public static Color ParseColor(string value, Color defaultColor)
        {
            var convertor = new ColorConverter();
            object converted = convertor.ConvertFromString(value);
            if (!(converted is Color))
                return Color.Transparent;

            return (Color)converted;
        }

        public static SpreadsheetGear.Color ParseColor(string value, SpreadsheetGear.Color defaultColor)
        {
            var convertor = new ColorConverter();
            object converted;
            // Names or hex strings that ColorConverter rejects give defaultColor, a non-Color
            // result gives transparent, and otherwise alpha and RGB are copied into a
            // SpreadsheetGear colour.
            try
            {
                converted = convertor.ConvertFromString(value);
            }
            catch (Exception)
            {
                // An unknown colour name gives the default.
                return defaultColor;
            }
            if (!(converted is Color))
                return SpreadsheetGear.Colors.Transparent;
            
            var color = (Color) converted;

            return SpreadsheetGear.Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}
