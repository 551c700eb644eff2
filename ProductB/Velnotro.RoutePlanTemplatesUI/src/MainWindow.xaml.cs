/*
 * Edits a route plan template made of three parts (front, waypoints, back), each held in its own
 * editor control on a tab, and saves them together as one .rt5 file. On load the window brings up
 * each tab in turn and initializes its layout. Edits go through DataChanged, which sets the shared
 * _hasChanges flag that drives the '*' markers in the title and tab headers. Opening a file and
 * closing the window both first pass through ShouldSaveChangesAndContinue. SaveChanges gathers the
 * data and metadata of all three editors into _template, and the preview merges the parts with
 * test data into a PDF.
 */
using Velnotro.RoutePlanTemplates;
using Microsoft.Win32;
using Serilog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using TXTextControl;
using TXTextControl.DocumentServer;

namespace Velnotro.RoutePlanTemplatesUI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Stays null until a file is opened; SaveChanges creates a draft when it is null, and Save
        /// As clears it on purpose.
        /// </summary>
        private RoutePlanTemplate _template;
        /// <summary>
        /// Shown in the window title; after opening or saving through a dialog it holds only the
        /// file name, without the directory.
        /// </summary>
        private string _fileName = "[untitled.tff]";
        /// <summary>
        /// Set by DataChanged and cleared after a successful open or save; it decides the '*'
        /// markers and whether the user is asked to save.
        /// </summary>
        private bool _hasChanges;
        /// <summary>
        /// Pause between selecting a tab and initializing its editor; awaiting it on the dispatcher
        /// lets the tab switch be processed first.
        /// </summary>
        int millisecondsToWait = 50;

        public MainWindow()
        {
            InitializeComponent();
        }

        private void RibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Configured here so that every later Log.Error call writes to Log.txt in the working
            // directory.
            Log.Logger = new LoggerConfiguration()
                .WriteTo.File("Log.txt")
                .CreateLogger();

            // Queued on the dispatcher so the loading steps run after the window has loaded; the
            // progress bar steps through 0, 33 and 66 as each tab is prepared.
            Dispatcher.InvokeAsync(async () =>
            {
                LoadingProgressBar.Value = 0;

                TemplateTabControl.SelectedIndex = 0;
                // Each handler passes its own tab, so only the edited part's header gets a '*'.
                FrontTemplate.OnDataChanged += (s, x) => DataChanged(FrontTab);
                await Task.Delay(millisecondsToWait);
                // Front and back editors get the Route and General field areas; the waypoint
                // editor gets only Waypoint.
                FrontTemplate.InitializeLayout(FieldArea.Route, FieldArea.General);

                LoadingProgressBar.Value = 33;
                TemplateTabControl.SelectedIndex = 1;
                WaypointTemplate.OnDataChanged += (s, am) => DataChanged(WaypointTab);
                await Task.Delay(millisecondsToWait);
                WaypointTemplate.InitializeLayout(FieldArea.Waypoint);

                LoadingProgressBar.Value = 66;
                TemplateTabControl.SelectedIndex = 2;
                BackTemplate.OnDataChanged += (s, an) => DataChanged(BackTab);
                await Task.Delay(millisecondsToWait);
                BackTemplate.InitializeLayout(FieldArea.Route, FieldArea.General);

                // Back to the first tab once all three editors are initialized, then the loading
                // overlay is hidden.
                TemplateTabControl.SelectedIndex = 0;
                LoadingGrid.Visibility = Visibility.Collapsed;
            });
        }

        private void DataChanged(TabItem tab)
        {
            _hasChanges = true;
            SetTabHeader(tab);
            SetTitle();
            // Save is enabled only for a template that can save to its own location; Save As is
            // always enabled after an edit.
            SaveMenuItem.IsEnabled = _template is not null && _template.CanAutoSave;
            SaveAsMenuItem.IsEnabled = true;
        }

        private void OpenTemplate_Click(object sender, RoutedEventArgs e)
        {
            // If the user cancels the save prompt, or the save fails, nothing is opened.
            if (!ShouldSaveChangesAndContinue()) return;

            var dialog = new OpenFileDialog();
            dialog.DefaultExt = ".rt5";
            dialog.Filter = "Template File  (.rt5)|*.rt5";

            var result = dialog.ShowDialog();

            if (result == true)
            {
                RoutePlanTemplate template;
                try
                {
                    // On failure the error is logged and shown, and the current template and
                    // editors stay as they were.
                    template = RoutePlanTemplate.Open(dialog.FileName);
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Opening template");
                    MessageBox.Show(ex.Message, "Error opening template");
                    return;
                }
                _fileName = System.IO.Path.GetFileName(dialog.FileName);
                _template = template;
                FrontTemplate.SetData(_template.FrontTemplate);
                WaypointTemplate.SetData(_template.WaypointTemplate);
                BackTemplate.SetData(_template.BackTemplate);
                // Templates without metadata get default metadata in all three editors.
                if (_template.Metadata is not null)
                {
                    FrontTemplate.SetMetadata(_template.Metadata.FrontMetadata);
                    WaypointTemplate.SetMetadata(_template.Metadata.WaypointMetadata);
                    BackTemplate.SetMetadata(_template.Metadata.BackMetadata);
                }
                else
                {
                    FrontTemplate.SetDefaultMetadata();
                    WaypointTemplate.SetDefaultMetadata();
                    BackTemplate.SetDefaultMetadata();
                }
                // Cleared only after the editors are loaded, so the header refresh below removes
                // any '*'.
                _hasChanges = false;
                SaveAsMenuItem.IsEnabled = true;
                SetTabHeaders();
            }
        }

        private void SetTitle()
        {
            // For example, "route.rt5" with unsaved edits becomes "route.rt5*".
            var changes = _hasChanges ? "*" : "";
            Title = (_fileName + changes).Trim();
        }

        private void SetTabHeaders()
        {
            SetTabHeader(FrontTab);
            SetTabHeader(WaypointTab);
            SetTabHeader(BackTab);
            SetTitle();
        }

        private void SetTabHeader(TabItem tab)
        {
            // Prevents a second '*': "Front" becomes "Front*" on the first edit and stays so on
            // later ones.
            if (_hasChanges && tab.Header.ToString().EndsWith('*')) return;

            // When there are no changes, TrimEnd removes every trailing '*', turning "Front*" back
            // into "Front".
            tab.Header = _hasChanges ? $"{tab.Header}*" : tab.Header.ToString().TrimEnd('*');
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            SaveChanges();
        }

        /// <summary>
        /// Returns true only when the template was written; a declined prompt, a cancelled dialog
        /// or an exception gives false, which ShouldSaveChangesAndContinue uses to stop an open or
        /// a close.
        /// </summary>
        private bool SaveChanges()
        {
            try
            {
                if (_template is null)
                {
                    _template = RoutePlanTemplate.CreateDraft();
                }

                // Runs on all three editors before any data is read from them below.
                FrontTemplate.EmbedImages();
                WaypointTemplate.EmbedImages();
                BackTemplate.EmbedImages();

                // Only Yes continues; No and Cancel both abort the save.
                if (!WaypointTemplate.TrySetMergeBlockOptions(out string error))
                {
                    var msg = $"{error}\n\nAs a result the layout of the Waypoints template may not be as intended.\n\nWould you still like to save your changes?";
                    var choice = MessageBox.Show(this, msg, "Continue with save?", MessageBoxButton.YesNoCancel);
                    if (choice != MessageBoxResult.Yes)
                    {
                        return false;
                    }
                }

                _template.FrontTemplate = FrontTemplate.GetData();
                _template.WaypointTemplate = WaypointTemplate.GetData();
                _template.BackTemplate = BackTemplate.GetData();
                // Metadata is rebuilt from the editors on every save, replacing whatever the
                // template held.
                _template.Metadata = new TemplateMetadata
                {
                    FrontMetadata = FrontTemplate.GetMetaData(),
                    WaypointMetadata = WaypointTemplate.GetMetaData(),
                    BackMetadata = BackTemplate.GetMetaData(),
                };

                // A template that can auto-save is written to its own location; otherwise the user
                // picks a file.
                if (_template.CanAutoSave)
                {
                    _template.Save();
                    _hasChanges = false;
                    SetTabHeaders();
                }
                else
                {
                    var dialog = new SaveFileDialog();
                    dialog.DefaultExt = ".rt5";
                    dialog.Filter = "Template File  (.rt5)|*.rt5";
                    var result = dialog.ShowDialog();
                    if (result == true)
                    {
                        _fileName = System.IO.Path.GetFileName(dialog.FileName);
                        _template.Save(dialog.FileName);
                        _hasChanges = false;
                        SetTabHeaders();
                    }
                    else
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Saving changes");
                MessageBox.Show(ex.Message, "Error saving changes");
                return false;
            }
        }
        /// <summary>
        /// Builds a separate template, so a preview never changes _template, its metadata or the
        /// change flag; a merge-block error is shown here but the preview still goes ahead.
        /// </summary>
        private void PreviewTemplate_Click(object sender, RoutedEventArgs e)
        {
            var template = new RoutePlanTemplate();

            FrontTemplate.EmbedImages();
            WaypointTemplate.EmbedImages();
            BackTemplate.EmbedImages();

            if (!WaypointTemplate.TrySetMergeBlockOptions(out string error))
            {
                MessageBox.Show(error);
            }

            template.FrontTemplate = FrontTemplate.GetData();
            template.WaypointTemplate = WaypointTemplate.GetData();
            template.BackTemplate = BackTemplate.GetData();

            RoutePlanTemplatePreview.Create(template);
        }

        private void RibbonWindow_Closing(object sender, CancelEventArgs e)
        {
            // cancel closing if user cancels saving changes
            e.Cancel = !ShouldSaveChangesAndContinue();
        }

        /// <summary>
        /// Yes returns the save result, No returns true and discards, Cancel returns false; with no
        /// pending changes it always returns true.
        /// </summary>
        private bool ShouldSaveChangesAndContinue()
        {
            if (_hasChanges)
            {
                var choice = MessageBox.Show(this, "Would you like to save your changes?", "Save changes", MessageBoxButton.YesNoCancel);
                if (choice == MessageBoxResult.Yes)
                {
                    var success = SaveChanges();
                    return success;
                }
                if (choice == MessageBoxResult.Cancel)
                {
                    return false;
                }
            }
            return true;
        }

        private void SaveAs_Click(object sender, RoutedEventArgs e)
        {
            // Clearing _template makes SaveChanges start from a new draft instead of reusing the
            // opened template.
            _template = null;
            SaveChanges();
        }
    }

    /// <summary>
    /// Renders the three template parts into one document, fills its fields from TestData.json and
    /// opens the result as a PDF.
    /// </summary>
    internal static class RoutePlanTemplatePreview
    {
        internal static void Create(RoutePlanTemplate template)
        {
            try
            {
                using (var textControl = new ServerTextControl())
                {
                    // Create must be called on the server control before anything is loaded into
                    // it.
                    textControl.Create();

                    textControl.Load(template.FrontTemplate, BinaryStreamType.InternalUnicodeFormat);
                    // Decided once from the front part: if it has headers or footers, the waypoint
                    // and back parts each start a new section, otherwise a new paragraph.
                    var appendSettings = textControl.HeadersAndFooters.Count > 0 ? AppendSettings.StartWithNewSection : AppendSettings.StartWithNewParagraph;
                    textControl.Append(template.WaypointTemplate, BinaryStreamType.InternalUnicodeFormat, appendSettings);
                    textControl.Append(template.BackTemplate, BinaryStreamType.InternalUnicodeFormat, appendSettings);

                    // Read from the working directory; its keys become merge field names.
                    var json = System.IO.File.ReadAllText("TestData.json");
                    var dict = JsonSerializer.Deserialize<Dictionary<string, object>>(json);
                    // Only front and back fields get fallback values; TryAdd keeps any value
                    // TestData.json already supplies.
                    AddCustomFieldValues(dict, template.FrontTemplate);
                    AddCustomFieldValues(dict, template.BackTemplate);

                    using (var merge = new MailMerge())
                    {
                        merge.TextComponent = textControl;
                        // Empty fields and blocks are removed from the merged result.
                        merge.FormFieldMergeType = FormFieldMergeType.Preselect;
                        merge.RemoveEmptyFields = true;
                        merge.RemoveEmptyBlocks = true;
                        merge.MergeJsonData(JsonSerializer.Serialize(dict));
                    }

                    // Written to output.pdf in the working directory, overwriting the previous
                    // preview, then opened with the shell's default program.
                    textControl.Save("output.pdf", StreamType.AdobePDF);
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = "output.pdf", UseShellExecute = true });
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Creating preview");
                MessageBox.Show(ex.Message, "Error creating preview");
            }
        }

        /// <summary>
        /// Fills fields the test data lacks: checkboxes get "True", selection fields their first
        /// item or else their own name, and other fields not found by StandardFields.GetById get
        /// their own name; standard fields are left to the test data.
        /// </summary>
        private static void AddCustomFieldValues(Dictionary<string, object> dict, byte[] templateData)
        {
            using (var textControl = new ServerTextControl())
            {
                textControl.Create();
                textControl.Load(templateData, BinaryStreamType.InternalUnicodeFormat);

                foreach (FormField field in textControl.FormFields)
                {
                    if (field is CheckFormField)
                    {
                        // assume custom fields are checkboxes with default value checked
                        dict.TryAdd(field.Name, "True");
                    }
                    else if (field is SelectionFormField selection)
                    {
                        // selection fields have various options
                        if (selection.Items.Length > 0)
                        {
                            // select first item
                            dict.TryAdd(field.Name, selection.Items[0]);
                        }
                        else
                        {
                            // otherwise add field name
                            dict.TryAdd(field.Name, field.Name);
                        }
                    }
                    else if (StandardFields.GetById(field.Name) is null)
                    {
                        // for unmatched fields, add the field name
                        dict.TryAdd(field.Name, field.Name);
                    }
                }
            }
        }
    }
}
