/*
 * Converts between table rows and tab-separated text with one line per row. SplitRows breaks
 * content into lines, and ParseRow splits each line into cells.
 */
namespace WinFormsGridInput.DataParcer
{
    /// <summary>
    /// Parser
    /// </summary>
    public class ClipboardParser : IParser
    {

        public string[] ParseRow(string text)
        {
            return text.Split('\t');
        }

        public string[] SplitRows(string content)
        {
            // Splitting on "\r" and "\n" separately leaves an empty piece inside each "\r\n",
            // which RemoveEmptyEntries drops, along with blank lines.
            return content.Split(new string[] { "\r", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        }


        public string SaveToString(System.Data.DataTable dataTable)
        {
            var builder = new System.Text.StringBuilder();
            foreach (System.Data.DataRow row in dataTable.Rows)
            {
                if (row.RowState == System.Data.DataRowState.Deleted
                    || row.RowState == System.Data.DataRowState.Detached)
                    continue;
                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    if (i > 0)
                        builder.Append('\t');
                    builder.Append(row[i].ToString());
                }
                // Every row, including the last, ends with "\r\n", and SplitRows discards the
                // empty trailing piece.
                builder.Append("\r\n");
            }
            return builder.ToString();
        }
    }
}
