/*
 * Translates a chart type key through a fixed lookup table. It returns the key unchanged when the
 * key is null, empty or has no entry.
 */
using System.Collections.Generic;

namespace Out.Exporter
{
    public static class ChartTypeMap
    {
        private static Dictionary<string, string> Map;

        static ChartTypeMap()
        {
            Map = new Dictionary<string, string>();

            // Only this one mapping is registered.
            Map.Add("POVINEQ_glorenz", "POVERTYFigure5_5");
        }
        public static string GetChartType(string key)
        {
            if (!string.IsNullOrEmpty(key) && Map.ContainsKey(key))
            {
                return Map[key];
            }
            else
            {
                return key;
            }
        }
    }
}
