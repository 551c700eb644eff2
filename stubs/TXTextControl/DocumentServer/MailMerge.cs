// Stand-in for TX Text Control .NET for WPF (commercial, not served): MailMerge of JSON data into a
// ServerTextControl. A merge block (sub text part "txmb_<name>") is repeated once for each element of the array
// "<name>"; fields take the value under their name, first as a whole key, then as a dotted path of nested objects,
// looked up in the block's element before the whole record. A root array merges its first record.
using System.Text.Json;
using System.Windows;
using System.Windows.Documents;

namespace TXTextControl.DocumentServer
{
    public enum FormFieldMergeType { None, Preselect, Replace }

    public class MailMerge : IDisposable
    {
        public const string MergeBlockNamePrefix = "txmb_";

        public ServerTextControl TextComponent { get; set; }

        /// <summary>
        /// FormFieldMergeType is only stored and never read in this stub, so form fields always get
        /// the merged value written into them. TX uses this setting to decide how form fields take
        /// part in the merge.
        /// </summary>
        public FormFieldMergeType FormFieldMergeType { get; set; }

        public bool RemoveEmptyFields { get; set; }

        public bool RemoveEmptyBlocks { get; set; }

        private readonly HashSet<FieldRun> _merged = new HashSet<FieldRun>();

        public void MergeJsonData(string jsonData)
        {
            using var json = JsonDocument.Parse(jsonData);
            var record = json.RootElement;
            if (record.ValueKind == JsonValueKind.Array)
                record = record.EnumerateArray().FirstOrDefault();
            var doc = TextComponent.Document;

            var blocks = FlowText.Units(doc)
                .Where(u => SubTextPartCollection.NameOf(u)?.StartsWith(MergeBlockNamePrefix) == true)
                .GroupBy(SubTextPartCollection.NameOf)
                .ToList();
            foreach (var block in blocks)
            {
                var units = block.ToList();
                var data = Find(block.Key.Substring(MergeBlockNamePrefix.Length), record);
                if (data is { ValueKind: JsonValueKind.Array } && data.Value.GetArrayLength() > 0)
                {
                    foreach (var element in data.Value.EnumerateArray())
                    {
                        foreach (var unit in units)
                        {
                            var copy = FlowText.Clone(unit);
                            InsertBefore(unit, copy);
                            MergeFields(copy, element, record);
                        }
                    }
                    units.ForEach(SubTextPartCollection.RemoveUnit);
                }
                else if (RemoveEmptyBlocks)
                {
                    units.ForEach(SubTextPartCollection.RemoveUnit);
                }
            }

            MergeFields(doc, record);
        }

        private static void InsertBefore(FrameworkContentElement anchor, FrameworkContentElement copy)
        {
            if (anchor is System.Windows.Documents.TableRow row)
            {
                var group = (TableRowGroup)row.Parent;
                group.Rows.Insert(group.Rows.IndexOf(row), (System.Windows.Documents.TableRow)copy);
            }
            else
            {
                ((FlowDocument)((Block)anchor).Parent).Blocks.InsertBefore((Block)anchor, (Block)copy);
            }
        }

        private void MergeFields(DependencyObject scope, params JsonElement[] data)
        {
            foreach (var run in FlowText.Descendants<FieldRun>(scope).Where(_merged.Add))
            {
                var value = data.Select(d => Find(run.FieldName, d)).FirstOrDefault(v => v != null);
                if (value == null)
                {
                    if (RemoveEmptyFields)
                        FlowText.Remove(run);
                    continue;
                }

                var text = value.Value.ValueKind == JsonValueKind.String ? value.Value.GetString() : value.Value.GetRawText();
                if (run.Kind == "Check")
                {
                    var field = (CheckFormField)FormField.Wrap(run);
                    field.Checked = string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
                }
                else
                {
                    run.Text = text;
                }
            }
        }

        private static JsonElement? Find(string name, JsonElement data)
        {
            if (data.ValueKind != JsonValueKind.Object || string.IsNullOrEmpty(name))
                return null;
            if (data.TryGetProperty(name, out var whole))
                return whole;

            var at = data;
            foreach (var part in name.Split('.'))
            {
                if (at.ValueKind != JsonValueKind.Object || !at.TryGetProperty(part, out at))
                    return null;
            }
            return at;
        }

        public void Dispose()
        {
        }
    }
}
