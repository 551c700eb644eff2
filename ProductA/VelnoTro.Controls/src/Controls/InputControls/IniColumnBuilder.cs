/*
 * Builds grid column definitions from localization parameters. BuildColumns reads the keys tag0,
 * tag1 and onward under Tag until the first missing or empty one. For each column it reads Editor,
 * Duplicates, Required and CellChecks from the section "Tag.columnTag". PushColumns must follow
 * BuildColumns, because Columns stays null until then; it adds each column to the grid model along
 * with its value filter and validation rules. Column settings use the tag of the module being
 * created. Combo converters instead take the active module tag at build time, and variable-list
 * checks read it each time they validate.
 */
using System.Collections.Generic;
using System.Globalization;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Library;
using VelnoTro.Local;

namespace VelnoTro.Controls.InputControls
{
    public class IniColumnBuilder : WinFormsGridInput.Columns.IColumnBuilder
    {
        /// <summary>
        /// Cached on the first read of ModuleTag.
        /// </summary>
        private string _moduleTag;

        public IniColumnBuilder(string tag, IModule module)
        {
            Tag = tag;
            Module = module;
        }

        protected string Tag { get; set; }
        protected IModule Module { get; set; }
        protected string ModuleTag
        {
            get
            {
                if (string.IsNullOrEmpty(_moduleTag))
                    _moduleTag = AbstractInputContainer.GetModulesDispatcher().CreatingModuleProto.ModuleTag;
                return _moduleTag;
            }
        }

        public void BuildColumns()
        {
            Columns = new Dictionary<string, GridInput.ColumnOptions>();

            int columnNumber =  0;

            while (true)
            {
                // Keys are numbered with the invariant culture, giving tag0, tag1 and so on. A gap
                // in the numbering ends the list, and any later keys are ignored.
                string columnTag = TEXT.GetParameter(Tag, "tag" + columnNumber.ToString(CultureInfo.InvariantCulture), ModuleTag);
                if (TEXT.IsValidTranslation(columnTag) && !string.IsNullOrEmpty(columnTag))
                {
                    // A repeated column tag makes Dictionary.Add throw ArgumentException, so
                    // column tags must be unique.
                    Columns.Add(columnTag, GetColumnOptions(columnTag));
                }
                else
                {
                    return;
                }
                columnNumber++;
            }
        }

        public IDictionary<string, GridInput.ColumnOptions> Columns { get; private set; }

        public void PushColumns(GridInput.GridModel model)
        {
            foreach (var column in Columns)
            {
                model.AddColumn(column.Key, column.Value.IsRequired, column.Value.AllowDuplicates);
                AddFilters(model, column);
                AddRules(model, column);
            }
        }

        private void AddFilters(GridInput.GridModel model, KeyValuePair<string, GridInput.ColumnOptions> column)
        {
            // Variable columns hold space-separated variable lists, so they get
            // SpaceSeparatedListFilter as their value filter.
            if (column.Value.EditorType == typeof(VarComponent))
            {
                model.AddValueFilter(column.Key, SpaceSeparatedListFilter);
            }
        }

        private void AddRules(GridInput.GridModel model, KeyValuePair<string, GridInput.ColumnOptions> column)
        {
            string cellChecks = GetColumnProperty(column.Key, "CellChecks");
            string editor = GetColumnProperty(column.Key, "Editor");

            // A Variable editor always gets the varlist check. Padding with spaces matches it only
            // as a whole word, so a check named, for example, "varlist2" does not count.
            if (editor == "Variable")
                if (!(" " + cellChecks + " ").Contains(" varlist "))
                    cellChecks += " varlist";

            // Split() with no arguments splits on whitespace, so each check name is one token.
            // Tokens that fail IsValidTranslation are skipped.
            foreach (string checkTag in cellChecks.Split())
            {
                if (!TEXT.IsValidTranslation(checkTag)) continue;
                var ruleName = checkTag;

                if (ruleName == "varlist")
                {
                    // The column details are cast to IVariableInputParameters, which
                    // ReadColumnDetails supplies for Variable columns. The validator asks
                    // GetVarsListForValidation for the allowed names.
                    var varParams = (IVariableInputParameters) column.Value.ColumnDetails;
                    var varlistRule = new WinFormsGridInput.Validators.Implementation.ValueFromListValidator(
                        GetVarsListForValidation, varParams);
                    model.AddValidationRule(column.Key, varlistRule);
                }
                else
                {
                    var rule = WinFormsGridInput.Validators.RulesContainer.InstantiateRuleByName(ruleName);
                    // Rule names the rules container does not know yield null and are skipped.
                    if (rule != null)
                    {
                        model.AddValidationRule(column.Key, rule);
                    }
                }
            }
        }

        private static IEnumerable<string> GetVarsListForValidation(string collectionID)
        {
            string currentModuleTag = VariablesDispatcher.ActiveModuleTag;
            MetaVariablesCollection collection = VariablesDispatcher.GetCollection(currentModuleTag, collectionID);
            // A missing collection yields an empty list rather than null.
            return collection != null ? collection.GiveVariablesList() : new string[0];
        }

        private static string TrimFilter(string value)
        {
            return value.Trim();
        }

        private static string SpaceSeparatedListFilter(string value)
        {
            string trimmedValue = TrimFilter(value);
            // Repeats until no double space is left, because one Replace pass can leave pairs
            // behind: "  a   b  " trims to "a   b", one pass gives "a  b", and a second gives "a
            // b".
            while (trimmedValue != trimmedValue.Replace("  ", " "))
            {
                trimmedValue = trimmedValue.Replace("  ", " ");
            }
            return trimmedValue;
        }

        private GridInput.IConverter GetValuesConverter(string columnTag)
        {
            string editor = GetEditorName(columnTag);
            // Only Combo columns get a converter, built from the column section and the module tag
            // active at build time.
            if (editor == "Combo")
            {
                string columnSection = GetColumnSection(columnTag);
                string moduleTag = VariablesDispatcher.ActiveModuleTag;
                var result = new VelnoTro.Library.InputControls.DravoroGrid.ItemsConverter(columnSection, moduleTag);
                return result;
            }

            return null;
        }

        private object ReadColumnDetails(string columnTag)
        {
            string editor = GetColumnProperty(columnTag, "Editor");
            switch (editor)
            {
                case "Combo":
                    return GetColumnSection(columnTag);
                case "Variable":
                    return new VariableInputParameters(columnTag, ModuleTag);
                case "Number":
                    string columnSection = GetColumnSection(columnTag);
                    return new NumericInputParameters(columnSection, ModuleTag);
                case "Text":
                    return null;
            }
            return null;
        }

        /// <summary>
        /// Duplicates and Required are on only when their parameter is exactly "1". ColumnDetails
        /// and Values both receive the same editor-specific object.
        /// </summary>
        private GridInput.ColumnOptions GetColumnOptions(string columnTag)
        {
            string editor = GetColumnProperty(columnTag, "Editor");
            var t = GetEditorTypeByName(editor);
            string duplicates = GetColumnProperty(columnTag, "Duplicates");
            bool allowDuplicates = duplicates == "1";
            string required = GetColumnProperty(columnTag, "Required");
            bool isRequired = required == "1";
            object details = ReadColumnDetails(columnTag);
            GridInput.IConverter converter = GetValuesConverter(columnTag);

            var result = new GridInput.ColumnOptions
                {
                    AllowDuplicates = allowDuplicates,
                    AllowDrop = IsColumnAllowDrag(t),
                    EditorType = t,
                    IsRequired = isRequired,
                    ColumnDetails = details,
                    Values = details,
                    ValueConverter = converter
                };
            return result;
        }

        private string GetEditorName(string columnTag)
        {
            string editor = GetColumnProperty(columnTag, "Editor");
            return editor;
        }

        /// <summary>
        /// Text and unknown editor names give a null type. Such columns are not filtered as
        /// variable lists and do not accept drops.
        /// </summary>
        private System.Type GetEditorTypeByName(string editorName)
        {
            switch (editorName)
            {
                case "Combo":
                    return typeof (DorvaliaCB);
                case "Variable":
                    return typeof (VarComponent);
                case "Number":
                    return typeof (NumericGridEditor);
                case "Text":
                    return null;
            }
            return null;
        }

        private bool IsColumnAllowDrag(System.Type editorType)
        {
            if (editorType == null)
            {
                return false;
            }
            // Dropping is allowed only when the editor type implements IVarlistAwareComponent.
            return typeof (IVarlistAwareComponent).IsAssignableFrom(editorType);
        }

        private string GetColumnSection(string columnTag)
        {
            // Example: Tag "grid" and column "name" give the section "grid.name".
            string result = string.Format("{0}.{1}", Tag, columnTag);
            return result;
        }

        private string GetColumnProperty(string columnTag, string propertyName)
        {
            string columnSection = GetColumnSection(columnTag);
            string result = TEXT.GetParameter(columnSection,  propertyName, ModuleTag);
            return result;
        }
    }
}
