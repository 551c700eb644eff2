/*
 * MessageRow reads one message's INI entries: each key col<n> with numeric n becomes a MessageCell
 * at Index n-1, its value decoded by the LabelsManager on GlobalOptionManager.Instance and its
 * style looked up by code, key and "<type>_ROW". Type falls back to NOTE and Count ends at the
 * largest n. For col1 and col3 with type WARN, Count is 3, cells sit at indices 0 and 2 with
 * WARN_ROW styles, and this[1] returns null.
 */
using System.Collections.Generic;
using Out;
using PivotLibrary.Ini;
using PivotLibrary.Managers;

namespace PivotLibrary.Matrix
{
    public class MessageCell
    {
        public string Value { get; set; }
        public CellStyles Style { get; set; }
        public int Index { get; set; }
    }

    public class MessageRow
    {
        public MessageRow(string code, Dictionary<string, string> ini, NStyleManager styleManager)
        {
            Code = code;
            Count = 0;
            Cells = new List<MessageCell>();
            Type = ini.ContainsKey("type") ? ini["type"] : "NOTE";
            var labelsManager = GlobalOptionManager.Instance.LabelsManager;
            foreach (var pair in ini)
            {
                int r;
                // Keys like colx fail the number parse and are skipped; other keys such as type
                // are ignored here.
                if (pair.Key.StartsWith("col") && int.TryParse(pair.Key.Replace("col", ""), out r))
                {
                    Cells.Add(new MessageCell
                                  {
                                      Index = r - 1,
                                      Value = labelsManager.Decode(pair.Value),
                                      Style = styleManager[Code, pair.Key, string.Format("{0}_ROW", Type)]
                                  });
                    Count = System.Math.Max(Count, r);
                }
            }
        }

        public List<MessageCell> Cells { get; set; }

        public string Type { get; set; }

        public int Count { get; private set; }

        public string Code { get; set; }

        /// <summary>
        /// Finds the cell by scanning Cells for a matching Index; a negative index or one above
        /// Count gives null, as does a position with no cell.
        /// </summary>
        public MessageCell this[int index]
        {
            get
            {
                if (index < 0 || index > Count)
                {
                    return null;
                }

                foreach (var cell in Cells)
                {
                    if (cell.Index == index)
                    {
                        return cell;
                    }
                }
                return null;
            }
        }
    }
}
