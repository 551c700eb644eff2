/*
 * A WPF user control wraps a TX Text Control editor for building route plan templates. It loads
 * and saves the document as binary, inserts standard and custom form fields from ribbon menus, and
 * keeps a list of field metadata aligned with the form fields in the document. InitializeLayout
 * must run after construction to fill the standard field menu, hook editor events and style the
 * ruler and status bars. The _metadata list is shared state: inserting a field appends to it, and
 * ReconcileMetadata adds and prunes entries against the current fields before the list is returned
 * or shown. TrySetMergeBlockOptions reshapes a table with a header row and wraps the body in one
 * merge block.
 */
using Velnotro.RoutePlanTemplates;
using Velnotro.RoutePlanTemplatesUI.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Media;
using TXTextControl;
using TXTextControl.DataVisualization;
using TXTextControl.DocumentServer;
using TXTextControl.WPF;

namespace Velnotro.RoutePlanTemplatesUI
{
    public partial class TemplateEditor : UserControl
    {
        /// <summary>
        /// Holds at most one entry per field name when entries come through AddMetadataForField.
        /// SetMetadata, SetDefaultMetadata and a cancelled metadata dialog replace the whole list.
        /// </summary>
        List<FieldMetadata> _metadata = new List<FieldMetadata>();
        bool _prefixFields;
        /// <summary>
        /// Reset at the start of TrySetMergeBlockOptions and set by HandleRowHeaders; an empty
        /// value means the merge block setup succeeded.
        /// </summary>
        string _mergeBlockError;
        /// <summary>
        /// Raised for every editor Changed event and when the metadata dialog is accepted.
        /// </summary>
        public event TemplateChanged OnDataChanged;
        public delegate void TemplateChanged(object source, EventArgs e);

        public TemplateEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call once per control: each call adds the event handlers again and appends the standard
        /// field menu items again. Only standard fields whose Area is among fieldAreas appear in
        /// the menu.
        /// </summary>
        internal void InitializeLayout(params FieldArea[] fieldAreas)
        {
            PopulateStandardFieldMenu(fieldAreas);
            m_rtRibbonTableLayoutTab.ContextualTabGroupHeader = Properties.Resources.ContextualTabGroup_TableTools;
            m_rtRibbonFormulaTab.ContextualTabGroupHeader = Properties.Resources.ContextualTabGroup_TableTools;

            m_txTextControl.ShowMiniToolbar = (MiniToolbarButton)24;

            // InputPositionChanged ends up with two handlers, this one for the field buttons and
            // the one added in SetContextualTabsBehavior for the table tools.
            m_txTextControl.Changed += M_txTextControl_Changed;
            m_txTextControl.InputPositionChanged += M_txTextControl_InputPositionChanged;

            SetContextualTabsBehavior();
            SetRulerBarsDesign();
            SetStatusBarDesign();
        }

        /// <summary>
        /// The edit and delete buttons are enabled only while GetItem finds a form field at the
        /// current input position.
        /// </summary>
        private void M_txTextControl_InputPositionChanged(object sender, EventArgs e)
        {
            FormField field = m_txTextControl.FormFields.GetItem();
            editFieldValuesButton.IsEnabled = field != null;
            deleteFieldButton.IsEnabled = field != null;
        }

        private void M_txTextControl_Changed(object sender, EventArgs e)
        {
            if(OnDataChanged != null)
            {
                OnDataChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Must receive data saved by GetData, since both use the internal Unicode format. Every
        /// loaded field that is not a standard field gets a custom field menu entry. Its label is
        /// the name minus the first dot-separated segment, so "Custom.Driver Name" gives "Custom"
        /// as split[0], then ".Driver Name", then "Driver Name". _metadata is not touched here.
        /// </summary>
        internal void SetData(byte[] data)
        {
            m_txTextControl.Load(data, BinaryStreamType.InternalUnicodeFormat);

            foreach (FormField formField in m_txTextControl.FormFields)
            {
                if (StandardFields.GetById(formField.Name) == null)
                {
                    string[] split = formField.Name.Split('.');
                    string fieldLabel = formField.Name.Remove(0, split[0].Length).TrimStart('.');
                    CustomField cusFieldMetadata = new CustomField(formField.Name, fieldLabel, GetCustomFieldType(formField));
                    AddCustomFieldToMenu(cusFieldMetadata);
                }
            }
        }

        /// <summary>
        /// Maps the field's runtime type to a custom field kind; any other kind falls back to Text.
        /// </summary>
        private CustomFieldType GetCustomFieldType(FormField formField)
        {
            if(formField is TextFormField) { return CustomFieldType.Text; }
            if(formField is CheckFormField) { return CustomFieldType.CheckBox; }
            if(formField is SelectionFormField) { return CustomFieldType.DropDown; }

            return CustomFieldType.Text;
        }

        /// <summary>
        /// The returned bytes round-trip through SetData.
        /// </summary>
        internal byte[] GetData()
        {
            byte[] data;
            m_txTextControl.Save(out data, BinaryStreamType.InternalUnicodeFormat);

            return data;
        }

        private void TextControl_Loaded_MainWindow(object sender, RoutedEventArgs e)
        {
            m_txTextControl.Focus();
        }

        /// <summary>
        /// Opens the library's own settings dialog for the field at the input position. Nothing
        /// happens when the caret is outside a field.
        /// </summary>
        private void EditFieldValuesButton_Click(object sender, RoutedEventArgs e)
        {
            FormField field = m_txTextControl.FormFields.GetItem();
            if(field != null)
            {
                field.FormFieldDialog();
            }
        }

        /// <summary>
        /// The field's metadata entry stays in _metadata until ReconcileMetadata next runs.
        /// </summary>
        private void DeleteFieldButton_Click(object sender, RoutedEventArgs e)
        {
            FormField field = m_txTextControl.FormFields.GetItem();
            if(field != null)
            {
                m_txTextControl.FormFields.Remove(field);
            }
        }

        /// <summary>
        /// The value applies only to fields inserted after the click. An indeterminate check state
        /// leaves the previous value.
        /// </summary>
        private void RibbonCheckBox_Click(object sender, RoutedEventArgs e)
        {
            RibbonCheckBox checkbox = (RibbonCheckBox)sender;
            if(checkbox != null)
            {
                if(checkbox.IsChecked.HasValue)
                {
                    _prefixFields = checkbox.IsChecked.Value;
                }
            }
        }

        /// <summary>
        /// Shows the frame tools group while a frame is selected or a drawing is active, and adds a
        /// second input position handler that drives the table tools group.
        /// </summary>
        private void SetContextualTabsBehavior()
        {
            // add a handler to the FrameSelected event
            m_txTextControl.FrameSelected +=
                new FrameEventHandler(TextControl_FrameSelected);
            // add a handler to the FrameDeselected event
            m_txTextControl.FrameDeselected +=
               new FrameEventHandler(TextControl_FrameDeselected);

            // add a handler to the DrawingActivated event
            m_txTextControl.DrawingActivated +=
                new DrawingEventHandler(TextControl_DrawingActivated);
            // add a handler to the DrawingDeactivated event
            m_txTextControl.DrawingDeactivated +=
                new DrawingEventHandler(TextControl_DrawingDeactivated);

            m_ctgTableTools.Header = Properties.Resources.ContextualTabGroup_TableTools;

            m_txTextControl.InputPositionChanged +=
                new EventHandler(TextControl_InputPositionChanged);
        }

        /// <summary>
        /// The table tools group is visible only while the input position lies inside a table.
        /// </summary>
        private void TextControl_InputPositionChanged(object sender, EventArgs e)
        {
            if (m_txTextControl.Tables.GetItem() != null)
            {
                m_ctgTableTools.Visibility = Visibility.Visible;
            }
            else
            {
                m_ctgTableTools.Visibility = Visibility.Collapsed;
            }
        }


        private void TextControl_FrameSelected(object sender, FrameEventArgs e)
        {
            m_ctgFrameTools.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hides the frame tools only if no other frame is selected and no drawing is active.
        /// Moving from a frame to an active drawing therefore keeps the group visible.
        /// </summary>
        private void TextControl_FrameDeselected(object sender, FrameEventArgs e)
        {
            if (m_txTextControl.Frames.GetItem() == null &&
                m_txTextControl.Drawings.GetActivatedItem() == null)
            {
                m_ctgFrameTools.Visibility = Visibility.Collapsed;
            }
        }

        private void TextControl_DrawingActivated(object sender, DrawingEventArgs e)
        {
            m_ctgFrameTools.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Uses the same test as frame deselection, so either kind of object keeps the group shown.
        /// </summary>
        private void TextControl_DrawingDeactivated(object sender, DrawingEventArgs e)
        {
            if (m_txTextControl.Frames.GetItem() == null &&
                m_txTextControl.Drawings.GetActivatedItem() == null)
            {
                m_ctgFrameTools.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Copies the sequence into a new list; later edits here do not change the caller's
        /// sequence.
        /// </summary>
        public void SetMetadata(IEnumerable<FieldMetadata> metadata)
        {
            _metadata = metadata.ToList();
            metadataButton.IsEnabled = true;
        }

        /// <summary>
        /// Rebuilds the metadata from the fields now in the document and discards any earlier
        /// descriptions.
        /// </summary>
        public void SetDefaultMetadata()
        {
            _metadata = GenerateCustomFieldMetadata().ToList();
            metadataButton.IsEnabled = true;
        }

        /// <summary>
        /// Only fields whose name starts with CustomFieldPrefix get metadata, and only once per
        /// name. The label is the name after the prefix, and the third value starts as null.
        /// Standard fields never get entries.
        /// </summary>
        public void AddMetadataForField(FormField field)
        {
            if(field.Name.StartsWith(FieldMetadata.CustomFieldPrefix))
            {
                if(!_metadata.Any(x => x.FieldName == field.Name))
                {
                    _metadata.Add(new FieldMetadata(field.Name,field.Name.Substring(FieldMetadata.CustomFieldPrefix.Length),null));
                    metadataButton.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Reconciles first, so the result matches the fields now in the document. The live list is
        /// returned, so callers see later changes to it.
        /// </summary>
        public IEnumerable<FieldMetadata> GetMetaData()
        {
            ReconcileMetadata();
            return _metadata;
        }

        /// <summary>
        /// Adds one entry per prefixed field in document order, with the same label rule as
        /// AddMetadataForField.
        /// </summary>
        public IEnumerable<FieldMetadata> GenerateCustomFieldMetadata()
        {
            List<FieldMetadata> results = new List<FieldMetadata>();

            foreach (FormField formField in m_txTextControl.FormFields)
            {
                if (formField.Name.StartsWith(FieldMetadata.CustomFieldPrefix))
                {
                    results.Add(new FieldMetadata(formField.Name,formField.Name.Substring(FieldMetadata.CustomFieldPrefix.Length),null));             
                }
            }
            return results;
        }

        /// <summary>
        /// The dialog binds straight to the list and edits its entries, so a JSON snapshot is taken
        /// first. ShowDialog returns true for OK. On false or null the list is rebuilt from the
        /// snapshot, which gives new entry objects.
        /// </summary>
        private void MetadataButton_Click(object sender, RoutedEventArgs e)
        {
            ReconcileMetadata();
            var priorMetadata = JsonSerializer.Serialize(_metadata);
            MetadataDialog dialog = new MetadataDialog();
            dialog.DataContext = _metadata;
            dialog.Owner = Application.Current.MainWindow;
            if (dialog.ShowDialog() == true)
            {
                OnDataChanged?.Invoke(this, EventArgs.Empty);

            }
            else
            {
                _metadata = JsonSerializer.Deserialize<List<FieldMetadata>>(priorMetadata);
            }
        }

        /// <summary>
        /// existingFields is a working copy of the metadata names. Each document field either gets
        /// a new entry or strikes one matching name. Names left over have no field, and their first
        /// matching entry is removed. For metadata [A, B] and fields [B, C]: C goes to
        /// AddMetadataForField, B is struck, and A is removed, giving [B, C] if C carries the
        /// prefix.
        /// </summary>
        private void ReconcileMetadata()
        {
            var existingFields = _metadata.Select(x => x.FieldName).ToList();

            //New fields will not have metadata associated yet.
            foreach (FormField formField in m_txTextControl.FormFields)
            {
                // Fields without the custom prefix land here on every pass but are ignored by
                // AddMetadataForField.
                if (!existingFields.Contains(formField.Name))
                {
                    AddMetadataForField(formField);
                }
                else
                {
                    existingFields.Remove(formField.Name);
                }
            }

            //Remove any that no longer exist.
            foreach (var remainingField in existingFields)
            {
                var fieldToRemove = _metadata.FirstOrDefault(x => x.FieldName == remainingField);
                if (fieldToRemove != null)
                {
                    _metadata.Remove(fieldToRemove);
                }
            }
        }

        /// <summary>
        /// Items are sorted by friendly name. The foreach variable is fresh for each iteration, so
        /// each item's click handler inserts its own field.
        /// </summary>
        private void PopulateStandardFieldMenu(FieldArea[] areas)
        {
            foreach (StandardField field in StandardFields.GetAll()
                .Where(x=>areas.Contains(x.Area))
                .OrderBy(x => x.FriendlyName))
            {
                RibbonMenuItem ribbonMenuItem = new RibbonMenuItem();
                ribbonMenuItem.Header = field.FriendlyName;
                ribbonMenuItem.Click += (s, e) => { InsertStandardField(field); };
                fieldMenu.Items.Add(ribbonMenuItem);
            }

        }

        /// <summary>
        /// ShowDialog returning true or null both proceed; only an explicit false cancels. The
        /// stored name is "Custom." plus the label, and the same label becomes the menu header.
        /// </summary>
        private void CreateCustomField()
        {
            CustomFieldDialog dialog = new CustomFieldDialog();
            dialog.Owner = Application.Current.MainWindow;
            if (dialog.ShowDialog() != false)
            {
                string fieldLabel = dialog.FieldName;
                CustomFieldType fieldType = dialog.FieldType;
                CustomField field = new CustomField("Custom." + fieldLabel, fieldLabel, fieldType);
                InsertCustomField(field);
                AddCustomFieldToMenu(field);
            }
        }

        /// <summary>
        /// A field type outside the three handled cases inserts nothing.
        /// </summary>
        private void InsertCustomField(CustomField customField)
        {
           switch(customField.FieldType)
            {
                case CustomFieldType.Text:
                    AddTextFormField(customField.FieldName, customField.FriendlyName);
                    break;
                case CustomFieldType.DropDown:
                    AddComboBoxFormField(customField.FieldName, customField.FriendlyName);
                    break;
                case CustomFieldType.CheckBox:
                    AddCheckBoxFormField(customField.FieldName, customField.FriendlyName);
                    break;
            }
        }

        /// <summary>
        /// DistributorLogo is inserted as a named image rather than a form field, so it gets no
        /// metadata entry. Every other standard field becomes a text field.
        /// </summary>
        private void InsertStandardField(StandardField field)
        {
            if (field.FieldName == StandardFields.DistributorLogo)
            {
                AddImagePlaceHolder(field.FieldName);
                return;
            }
            AddTextFormField(field.FieldName, field.FriendlyName);
        }

        /// <summary>
        /// Decodes the embedded Base64 placeholder and inserts it as an image named after the field
        /// at the current text position.
        /// </summary>
        private void AddImagePlaceHolder(string fieldName)
        {
            const string placeholderImage = "PD94bWwgdmVyc2lvbj0iMS4wIiBlbmNvZGluZz0idXRmLTgiPz4NCjwhLS0gR2VuZXJhdG9yOiBBZG9iZSBJbGx1c3RyYXRvciAyNy4xLjAsIFNWRyBFeHBvcnQgUGx1Zy1JbiAuIFNWRyBWZXJzaW9uOiA2LjAwIEJ1aWxkIDApICAtLT4NCjxzdmcgdmVyc2lvbj0iMS4xIiBpZD0iTGF5ZXJfMSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIiB4bWxuczp4bGluaz0iaHR0cDovL3d3dy53My5vcmcvMTk5OS94bGluayIgeD0iMHB4IiB5PSIwcHgiDQoJIHZpZXdCb3g9IjAgMCA0MjkgMzIwIiBzdHlsZT0iZW5hYmxlLWJhY2tncm91bmQ6bmV3IDAgMCA0MjkgMzIwOyIgeG1sOnNwYWNlPSJwcmVzZXJ2ZSI+DQo8c3R5bGUgdHlwZT0idGV4dC9jc3MiPg0KCS5zdDB7ZmlsbDp1cmwoI1NWR0lEXzFfKTt9DQoJLnN0MXtmaWxsOm5vbmU7c3Ryb2tlOiNCQ0JDQkM7c3Ryb2tlLXdpZHRoOjI7c3Ryb2tlLW1pdGVybGltaXQ6MTA7fQ0KPC9zdHlsZT4NCjxnPg0KCTxyYWRpYWxHcmFkaWVudCBpZD0iU1ZHSURfMV8iIGN4PSIyMTQuNSIgY3k9IjE2MCIgcj0iMTg5LjIyMjQiIGdyYWRpZW50VW5pdHM9InVzZXJTcGFjZU9uVXNlIj4NCgkJPHN0b3AgIG9mZnNldD0iMCIgc3R5bGU9InN0b3AtY29sb3I6I0UwRTBFMCIvPg0KCQk8c3RvcCAgb2Zmc2V0PSIwLjI3OTgiIHN0eWxlPSJzdG9wLWNvbG9yOiNEOUQ5RDkiLz4NCgkJPHN0b3AgIG9mZnNldD0iMC42ODQ1IiBzdHlsZT0ic3RvcC1jb2xvcjojQzZDNkM2Ii8+DQoJCTxzdG9wICBvZmZzZXQ9IjEiIHN0eWxlPSJzdG9wLWNvbG9yOiNCM0IzQjMiLz4NCgk8L3JhZGlhbEdyYWRpZW50Pg0KCTxyZWN0IHk9IjAiIGNsYXNzPSJzdDAiIHdpZHRoPSI0MjkiIGhlaWdodD0iMzIwIi8+DQo8L2c+DQo8bGluZSBjbGFzcz0ic3QxIiB4MT0iMCIgeTE9IjAiIHgyPSI0MjkiIHkyPSIzMjAiLz4NCjxsaW5lIGNsYXNzPSJzdDEiIHgxPSIwIiB5MT0iMzIwIiB4Mj0iNDI4LjgiIHkyPSItMC4yIi8+DQo8L3N2Zz4NCg==";
            byte[] array = Convert.FromBase64String(placeholderImage);
            using (MemoryStream imageData = new MemoryStream())
            {
                imageData.Write(array, 0, array.Length);
                // Rewinds the stream so the Image constructor reads the bytes from the beginning.
                imageData.Position = 0;
                TXTextControl.Image image = new TXTextControl.Image(imageData);
                image.Name = fieldName;
                m_txTextControl.Images.Add(image, m_txTextControl.InputPosition.TextPosition);
            }
        }

        /// <summary>
        /// Creates a text field with a width argument of 1500 that shows the label in angle
        /// brackets, so "Route" displays as "&lt;Route&gt;".
        /// </summary>
        private void AddTextFormField(string fieldName, string friendlyName)
        {
            TextFormField formField = new TextFormField(1500)
            {
                DoubledInputPosition = true,
                Name = fieldName,
                Text = $"<{friendlyName}>",
                HighlightMode = HighlightMode.Never
            };

            AddFormFieldToDocument(formField, friendlyName);
        }

        /// <summary>
        /// Creates a check box field that starts unchecked and draws ballot box characters for its
        /// two states.
        /// </summary>
        private void AddCheckBoxFormField(string fieldName, string friendlyName)
        {
            CheckFormField formField = new CheckFormField(false)
            {
                DoubledInputPosition = true,
                Name = fieldName,
                HighlightMode = HighlightMode.Never,
                UncheckedCharacter = '☐',
                CheckedCharacter = '☑'
            };

            AddFormFieldToDocument(formField, friendlyName);
        }

        /// <summary>
        /// Builds a drop-down field with the same width and placeholder text as a text field.
        /// </summary>
        private void AddComboBoxFormField(string fieldName, string friendlyName)
        {
            SelectionFormField formField = new SelectionFormField(1500)
            {
                DoubledInputPosition = true,
                Name = fieldName,
                Text = $"<{friendlyName}>",
                HighlightMode = HighlightMode.Never
            };

            AddFormFieldToDocument(formField, friendlyName);
        }

        /// <summary>
        /// Adds the field at the current input position, then moves the input position to the
        /// field's start, outside the field. Text typed there goes before the field. With prefixing
        /// on, "Route" gives "Route: &lt;Route&gt;"; otherwise empty text is written. Custom fields
        /// are then registered in _metadata.
        /// </summary>
        private void AddFormFieldToDocument(FormField formField, string textBefore)
        {
            m_txTextControl.FormFields.Add(formField);
            m_txTextControl.InputPosition = new InputPosition(formField.Start - 1, TextFieldPosition.After);
            if (_prefixFields)
            {
                m_txTextControl.Selection.Text = $"{textBefore}: ";
            }
            else
            {
                m_txTextControl.Selection.Text = "";
            }
            AddMetadataForField(formField);
        }

        /// <summary>
        /// Duplicates are matched by header text, not by field name. Two custom fields with the
        /// same label but different names therefore share one menu entry. The menu is made visible
        /// when its first item is added.
        /// </summary>
        private void AddCustomFieldToMenu(CustomField customField)
        {
            RibbonMenuItem ribbonMenuItem = new RibbonMenuItem();
            ribbonMenuItem.Header = customField.FriendlyName;
            ribbonMenuItem.Click += (s, e) => { InsertCustomField(customField); };

            //Avoid duplicate items in menu.
            if (!customfieldMenu.Items.Cast<RibbonMenuItem>().Select(x => x.Header).ToArray().Contains(customField.FriendlyName))
            {
                customfieldMenu.Items.Add(ribbonMenuItem);
                customfieldMenu.Visibility = Visibility.Visible;
            }
        }

        private void CreateCustomFieldButton_Click(object sender, RoutedEventArgs e)
        {
            CreateCustomField();
        }

        /// <summary>
        /// HandleRowHeaders runs first because it may add a row and delete trailing lines, which
        /// shifts positions; the last line is found only afterwards. Even when an error is
        /// reported, the block is still applied from the returned start of 0.
        /// </summary>
        public bool TrySetMergeBlockOptions(out string errorMessgae)
        {
            _mergeBlockError = string.Empty;
            int headerStart = HandleRowHeaders();

            Line lastLine = GetLastLine();

            // End of the last non-empty line. For example, a line at 400 with length 30 gives 430,
            // and a header start of 120 gives a selection of length 310.
            int start = lastLine.Start + lastLine.Length;

            m_txTextControl.Selection = new Selection(headerStart, start - headerStart);
            // The whole body is kept together with what follows, so the block does not split
            // across pages.
            m_txTextControl.Selection.ParagraphFormat.KeepLinesTogether = true;
            m_txTextControl.Selection.ParagraphFormat.KeepWithNext = true;

            //remove all merge blocks that already exist
            foreach (SubTextPart existingBlock in m_txTextControl.SubTextParts)
            {
                m_txTextControl.SubTextParts.Remove(existingBlock, true, false);
            }

            //set a new merge block around the text we have selected
            SubTextPart subTextPart = new SubTextPart(MailMerge.MergeBlockNamePrefix + "WP", 1);
            subTextPart.HighlightMode = HighlightMode.Always;

            m_txTextControl.SubTextParts.Add(subTextPart);

            //set the last line to keep its lines together but not to keep with next
            m_txTextControl.Selection = new Selection(lastLine.Start, lastLine.Length);
            // The final line keeps its own lines together but is not tied to the text after it.
            m_txTextControl.Selection.ParagraphFormat.KeepLinesTogether = true;
            m_txTextControl.Selection.ParagraphFormat.KeepWithNext = false;

            errorMessgae = _mergeBlockError;

            return String.IsNullOrEmpty(_mergeBlockError);
        }

        /// <summary>
        /// Walks backwards to the last line that has text. If every line is empty, the final line
        /// is returned.
        /// </summary>
        private Line GetLastLine()
        {
            var allLines = m_txTextControl.Lines.Cast<Line>().ToList();         
            for (int i = allLines.Count - 1; i >= 0; i--)
            {
                var line = allLines[i];
                //Note: Use last line of actual text.                
                if (line.Text.Length > 0)
                {
                    return line;
                }
            }
            return allLines.Last();         
        }

        /// <summary>
        /// Sets every image to be embedded, so saved data carries the image bytes.
        /// </summary>
        public void EmbedImages()
        {

            foreach (TXTextControl.Image image in m_txTextControl.Images)
            {
                image.SaveMode = ImageSaveMode.Embed;
            }

        }

        /// <summary>
        /// Returns the start of the second row when a table's first row is a header, and 0
        /// otherwise. Each row it visits is set to disallow page breaks. A header together with
        /// more than one table sets _mergeBlockError and returns at once.
        /// </summary>
        private int HandleRowHeaders()
        {
            var tableList = m_txTextControl.Tables.Cast<Table>();
            bool headerFound = false;
            int headerRowStart = 0;

            List<TableCell> allCells = new List<TableCell>();

            foreach (Table table in tableList)
            {  
                foreach (TableCell cell in table.Cells)
                {
                    // Cells whose Text cannot be read are left out of allCells.
                    try
                    {
                        cell.Text.TrimEnd();
                        allCells.Add(cell);
                    }
                    catch
                    {
                    }
                }

                TableRow[] rows = table.Rows.Cast<TableRow>().ToArray();
                for (int rowIndex = 0; rowIndex <= rows.Length - 1; rowIndex++)
                {
                    TableRow row = rows[rowIndex];

                    //disallow page breaks in all rows
                    row.AllowPageBreak = false;

                    // Only a first-row header counts. The check for more than one row guards the
                    // access to rows[rowIndex + 1].
                    if (rowIndex == 0 && row.IsHeader)
                    {
                        headerFound = true;
                        if (tableList.Count() > 1)
                        {
                            _mergeBlockError = "Unable to set the table row has a header when there is more than one table in the template. If it looks like there is only one table in the template please delete it and re-create it";
                            return 0;
                        }

                        //Header found.. Verify that this is not the only row so we know the exact index of the start of the 2nd row. 
                        //Otherwise if header found and there is only one row we can stop checking.
                        if (rows.Length > 1)
                        {
                            //Use This index as the start of the merge block.                            
                            TableRow nextRow = rows[rowIndex + 1];
                            // Finds the first cell whose Row equals the next row's number and uses
                            // that cell's Start.
                            headerRowStart = table.Cells.Cast<TableCell>().Where(x => x.Row == nextRow.Row).ToList().First().Start;
                        }
                    }

                }
            }

            //Some of the templates may have data that is after the table.
            //That data is removed and moved into a new last row of the table.
            if (headerFound)
            {
                List<Line> emptyLines = new List<Line>();
                List<string> textRemainingInOriginalRow = new List<string>();

                //get the last cell   
                TableCell lastCell = allCells.Last();

                //We need the last position of the bottom most row in the table.
                int lastCellEnd = lastCell.Start + lastCell.Length;

                // Collects every line starting after the table's last cell, whether empty or not;
                // only lines with text keep their content.
                foreach (Line line in m_txTextControl.Lines)
                {
                    //We dont know if there are any paragraphs after the table.. So we need to check them.
                    if (line.Start > lastCellEnd)
                    {
                        if (line.Text.Length > 0)
                        {
                            textRemainingInOriginalRow.Add(line.Text);
                        }
                        emptyLines.Add(line);
                    }                 
                }



                if (emptyLines.Any() && String.IsNullOrEmpty(_mergeBlockError))
                {
                    // Deletes from the last line backwards, so removing a line does not shift the
                    // lines still to be deleted.
                    for (int i = emptyLines.Count - 1; i >= 0; i--)
                    {
                        var emptyLine = emptyLines[i];
                        m_txTextControl.Select(m_txTextControl.Lines[emptyLine.Number].Start - 1, m_txTextControl.Lines[emptyLine.Number].Length);
                        m_txTextControl.Clear();
                    }
                }


                if (textRemainingInOriginalRow.Any())
                {
                    // Only one table can be present here, because the multi-table case returned
                    // earlier.
                    var table = tableList.First();
                    //go to the last cell
                    m_txTextControl.Selection.Start = lastCell.Start - 1;

                    //add new row
                    table.Rows.Add(TableAddPosition.After, 1);

                    //This is turned on when row is added... For some reason...
                    table.Rows.GetItem(table.Rows.Count).AllowPageBreak = false;

                    //set text in the new row
                    lastCell = table.Cells.GetItem(table.Rows.Count, 1);

                    // Texts are joined with no separator, so "Total" and "Signed" become
                    // "TotalSigned".
                    foreach (string text in textRemainingInOriginalRow)
                    {
                        lastCell.Text = $"{lastCell.Text}{text}";
                    }
                }
            }

            return headerRowStart;
        }

        private void SetRulerBarsDesign()
        {
            // set the background colors of the vertical and horizontal ruler
            // bars to the recommended Microsoft colors
            m_rbHorizontalRulerBar.DisplayColors.GradientBackColor =
                 m_rbVerticalRulerBar.DisplayColors.GradientBackColor =
                 m_rbVerticalRulerBar.DisplayColors.BackColor = m_rbHorizontalRulerBar.DisplayColors.BackColor =
                 Color.FromArgb(255, 245, 246, 247);
        }


        /// <summary>
        /// Set the status bar colors and message strings
        /// </summary>
        private void SetStatusBarDesign()
        {
            // Status bar captions come from the localized resources.
            m_sbStatusBar.LineText = Properties.Resources.StatusBar_Line;
            m_sbStatusBar.PageText = Properties.Resources.StatusBar_Page;
            m_sbStatusBar.ColumnText = Properties.Resources.StatusBar_Column;
            m_sbStatusBar.SectionText = Properties.Resources.StatusBar_Section;

            // One blue shade covers the backgrounds, the frame and the light separator; the text
            // and the dark separator are white.
            m_sbStatusBar.DisplayColors.BackColorBottom =
                 m_sbStatusBar.DisplayColors.BackColorMiddle =
                 m_sbStatusBar.DisplayColors.BackColorTop =
                 m_sbStatusBar.DisplayColors.FrameColor =
                 m_sbStatusBar.DisplayColors.SeparatorColorLight =
                  Color.FromArgb(255, 43, 86, 154);

            m_sbStatusBar.DisplayColors.ForeColor = Colors.White;
            m_sbStatusBar.DisplayColors.SeparatorColorDark = Colors.White;
        }
    }
}
