/*
 * Wraps a MiddleGrid as the active input of a labelled container and exposes its values, settings
 * and colours. The grid is created in InitializeInput and reached through the Grid property, which
 * casts ActiveInput, so every member using Grid needs InitializeInput to have run. Setting a tag
 * rebuilds the columns and the localizer, and ProduceTags reads those columns once the grid has
 * rows. Grid value changes are passed on as GridValuesChanged and as an input text change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GridInput;
using VelnoTro.Core.Interfaces;
using VelnoTro.Library.InputControls;

namespace VelnoTro.Controls.InputControls
{
    /// <summary>
    /// Grid input of a module tab: a MiddleGrid whose columns come from the field's parameters
    /// (tag0..tagN, IniColumnBuilder) and whose texts come from the module's fields
    /// (GridLocalizerModular). The value is the grid's rows (GridInputControl.StringValue); cell
    /// errors are addressed "row.column".
    /// </summary>
    public class NewGridInput : NonEditableLabelledInputContainer, IInputGridControl
    {
        public NewGridInput()
        {
            // Size.Empty removes the maximum size, so the grid can grow with its container.
            MaximumSize = Size.Empty;
            TagChanged += NewGridInputTagChanged;
        }

        /// <summary>
        /// Cast on every access; if ActiveInput holds another control type the cast throws.
        /// </summary>
        private MiddleGrid Grid
        {
            get { return (MiddleGrid)ActiveInput; }
        }

        public override void InitializeInput()
        {
            var grid = new MiddleGrid();
            grid.GridValuesChanged += GridGridValuesChanged;
            ActiveInput = grid;
        }

        /// <summary>
        /// The handler is copied to a local so it cannot become null between check and call;
        /// listeners hear of the change before the container's text-change handling runs.
        /// </summary>
        void GridGridValuesChanged(object sender, GridValueChangedArgs e)
        {
            var ev = GridValuesChanged;
            if (ev != null) ev(this, e);
            InputTextChangedHandler(this, e);
        }

        /// <summary>
        /// The grid gets the tag even when it is empty, but columns and localizer are rebuilt only
        /// for a non-empty tag, so clearing the tag keeps the earlier columns.
        /// </summary>
        void NewGridInputTagChanged(object sender, string oldTag, string newTag)
        {
            Grid.TagVelnotro = TagVelnotro;
            if (string.IsNullOrEmpty(TagVelnotro)) return;
            _columns = new IniColumnBuilder(TagVelnotro, ParentModule);
            Grid.InitializeGrid(_columns, new GridLocalizerModular(this, ParentModuleTag()));
        }

        private IniColumnBuilder _columns;

        /// <summary>
        /// Its tag, "GRID.SOME_LIST" while it holds a row, and "GRID.COLUMN" for each column that
        /// holds a value in some row.
        /// </summary>
        public override string ProduceTags
        {
            get
            {
                string tags = base.ProduceTags;
                // With no rows only the base tags are produced.
                if (RowCount == 0) return tags;
                tags += " " + TagVelnotro + ".SOME_LIST";
                // Rows are scanned per column until one holds non-blank text, so each column tag
                // is added at most once; with tag T and a value only in column C the result ends
                // in "T.SOME_LIST T.C". A null cell converts to an empty string and counts as
                // blank.
                foreach (string column in _columns.Columns.Keys)
                    for (int i = 0; i < RowCount; i++)
                        if (Convert.ToString(GetValueAt(i, column)).Trim() != string.Empty)
                        {
                            tags += " " + TagVelnotro + "." + column;
                            break;
                        }
                // Trim drops the leading space when the base tags are empty.
                return tags.Trim();
            }
        }

        public event EventHandler<GridValueChangedArgs> GridValuesChanged;

        /// <summary>
        /// The value is the grid's own serialisation; SetStringValue hands such a string back to
        /// the grid to parse.
        /// </summary>
        public override string GetStringValue()
        {
            return Grid.StringValue;
        }

        public override void SetStringValue(string value)
        {
            Grid.SetStringValue(value);
        }

        public override string DefaultStringValue()
        {
            return string.Empty;
        }

        public override void SetErrorCondition()
        {
        }

        public override void ClearErrorCondition()
        {
        }

        /// <summary>
        /// cellTag is "row.column", the row 1-based.
        /// </summary>
        public void SetErrorExtended(string cellTag, string msg)
        {
            // Splits at the first dot, so "3.AMOUNT" passes row 3 and column AMOUNT; any further
            // dots stay in the column part.
            int dot = cellTag.IndexOf('.');
            Grid.SetError(int.Parse(cellTag.Substring(0, dot)), cellTag.Substring(dot + 1), msg);
        }

        public int RowCount { get { return Grid.RowCount; } }

        public object GetValueAt(int rowIndex, string columnTag)
        {
            return Grid.GetValueAt(rowIndex, columnTag);
        }

        public void SetValueAt(int rowIndex, string columnTag, object value)
        {
            Grid.SetValueAt(rowIndex, columnTag, value);
        }

        /// <summary>
        /// These properties hold no state of their own and read and write the grid's settings
        /// directly.
        /// </summary>
        public bool IsRequired { get { return Grid.IsRequired; } set { Grid.IsRequired = value; } }
        public bool AllowDuplicates { get { return Grid.AllowDuplicates; } set { Grid.AllowDuplicates = value; } }
        public bool AllowRowsReordering { get { return Grid.AllowRowsReordering; } set { Grid.AllowRowsReordering = value; } }
        public int MaxRowCount { get { return Grid.MaxRowCount; } set { Grid.MaxRowCount = value; } }
        public bool GridTitleVisible { get { return Grid.GridTitleVisible; } set { Grid.GridTitleVisible = value; } }
        public override bool AllowDrop { get { return Grid.AllowDrop; } set { Grid.AllowDrop = value; } }
        public Color BackgroundColor { get { return Grid.BackgroundColor; } set { Grid.BackgroundColor = value; } }
        public Color CurrentBackgroundColor { get { return Grid.CurrentBackgroundColor; } set { Grid.CurrentBackgroundColor = value; } }
        public Color ActiveCellColor { get { return Grid.ActiveCellColor; } set { Grid.ActiveCellColor = value; } }
        public Color ActiveCellTextColor { get { return Grid.ActiveCellTextColor; } set { Grid.ActiveCellTextColor = value; } }
        public Color ActiveLineColor { get { return Grid.ActiveLineColor; } set { Grid.ActiveLineColor = value; } }
        public Color ActiveLineTextColor { get { return Grid.ActiveLineTextColor; } set { Grid.ActiveLineTextColor = value; } }
        public Color CurrentActiveCellColor { get { return Grid.CurrentActiveCellColor; } set { Grid.CurrentActiveCellColor = value; } }
        public Color CurrentActiveCellTextColor { get { return Grid.CurrentActiveCellTextColor; } set { Grid.CurrentActiveCellTextColor = value; } }
        public Color CurrentActiveLineColor { get { return Grid.CurrentActiveLineColor; } set { Grid.CurrentActiveLineColor = value; } }
        public Color CurrentActiveLineTextColor { get { return Grid.CurrentActiveLineTextColor; } set { Grid.CurrentActiveLineTextColor = value; } }
    }
}
