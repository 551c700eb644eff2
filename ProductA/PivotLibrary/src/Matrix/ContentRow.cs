/*
 * Holds one table's title, sheet name and time value for a contents listing, plus a list of
 * triplet options that starts empty and can be replaced.
 */
using System.Collections.Generic;
using PivotLibrary.Options;

namespace PivotLibrary.Matrix 
{
    public class ContentRow
    {
        public string TableTitle { get; private set; }
        public string SheetName { get; private set; }
        public double TableTime { get; private set; }
        public List<TripletOptions> Triplets { get; set; }

        public ContentRow(string tableTitle,  string sheetName, double tableTime)
        {
            TableTitle = tableTitle;
            SheetName = sheetName;
            TableTime = tableTime;
            Triplets = new List<TripletOptions>();
        }
    }
}
