/*
 * Stores table rows as text in which each field is UTF-8 Base64-encoded, fields are joined by
 * commas and rows by backslashes. SaveToString writes this text, and SplitRows followed by
 * ParseRow reads it back.
 */
using System;
using System.Text;

namespace WinFormsGridInput.DataParcer
{
    public class CSVParser : IParser
    {

        public string[] ParseRow(string text)
        {
            var row = text.Split(',');
            for(int i = 0; i < row.Length; i++ )
            {
                // Base64 output never contains ',' or '\', so a field such as "a,b", stored as
                // "YSxi", cannot be cut apart by the delimiters.
                var temp = Convert.FromBase64String(row[i]);
                row[i] = Encoding.UTF8.GetString(temp);
            }
            return row;
        }

        public string[] SplitRows(string content)
        {
            return content.Split('\\');
        }



        public string SaveToString(System.Data.DataTable dataTable)
        {
            if (dataTable.Rows.Count == 0)
                return "";
            string dataString = "";
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                var row = dataTable.Rows[i];
                string rowStr = "";
                // Reading values of a deleted row throws, so deleted and detached rows are
                // skipped.
                if (row.RowState != System.Data.DataRowState.Deleted
                    && row.RowState != System.Data.DataRowState.Detached)
                {
                    foreach (System.Data.DataColumn col in dataTable.Columns)
                    {
                        rowStr += "," + Convert.ToBase64String(Encoding.UTF8.GetBytes(row.ItemArray[col.Ordinal].ToString()));
                    }
                    // Drops the leading comma added before the first field.
                    rowStr = rowStr.Substring(1);
                    dataString += rowStr + "\\";
                }
            }
            // Checked because every row may have been skipped, leaving nothing to trim.
            if(dataString.Length>0)
                dataString = dataString.Substring(0, dataString.Length - 1); // želimo izbrisati zadnji znak "\", ki nam podaja konec vrstice
            return dataString;
        }
    }
}
