/*
 * Provides a two-column grid editor for numeric ranges, whose whole content travels as one string
 * of rows joined by backslashes, each row two values joined by a comma. SetStringValue fills the
 * grid and GetStringValue rebuilds that string. The gridSizer spinner and the grid's row count are
 * kept equal by RowCountChanged. Every cell edit is filtered, both columns are revalidated, and
 * StringValueChanged is raised. Validation marks cells through ErrorText and does not block edits.
 */
#region Using

using System;
using System.Windows.Forms;

#endregion

namespace VelnoTro.Controls
{
    public partial class Ranger : UserControl
    {
        /// <summary>
        /// Raised after any cell edit, and after a spinner change that really alters the row count.
        /// </summary>
        public event EventHandler StringValueChanged;

        /// <summary>
        /// Header texts are kept here so Reset can reapply them after the grid is cleared.
        /// </summary>
        private string _firstColumn;
        private string _secondColumn;
        private string _lengthLabel;
        public Ranger()
        {
            InitializeComponent();
            SetupGrid(grid);
            // Disables the second child control of the spinner, leaving the row count to be
            // changed through its other part.
            gridSizer.Controls[1].Enabled = false;
            grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            grid.MultiSelect = false;
        }
        private void SetupGrid(DataGridView g)
        {
            DataGridViewTextBoxColumn col1 = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn col2 = new DataGridViewTextBoxColumn();
            col1.SortMode = DataGridViewColumnSortMode.NotSortable;
            col2.SortMode = DataGridViewColumnSortMode.NotSortable;
            g.RowHeadersVisible = false;
            g.AllowUserToAddRows = false;
            g.AllowUserToDeleteRows = false;
            g.AllowUserToOrderColumns = false;
            g.AllowUserToResizeColumns = false;
            g.AllowUserToResizeRows = false;
            g.Columns.Add(col1);
            g.Columns.Add(col2);
            g.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            g.BackgroundColor = System.Drawing.SystemColors.Window;
            g.CellValueChanged += DataGridView1CellValueChanged;
            System.Drawing.Font f = new System.Drawing.Font(grid.Font, System.Drawing.FontStyle.Bold);
            DataGridViewCellStyle style = new DataGridViewCellStyle() { Alignment = DataGridViewContentAlignment.MiddleCenter, Font = f };
            col1.HeaderCell.Style = style;
            col2.HeaderCell.Style = style;
            g.LostFocus += GridLostFocus;
        }

        private void GridLostFocus(object sender, EventArgs e)
        {
            // Drops the selection when focus leaves, so no cell stays highlighted.
            grid.ClearSelection();
        }

        private void DataGridView1CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index means a header cell, which holds no value to filter.
            if (e.RowIndex >= 0)
            {
                object o = grid[e.ColumnIndex, e.RowIndex].Value;
                // Writes the filtered text back into the cell, so the cell keeps only the filtered
                // form of what was typed.
                if (o != null) grid[e.ColumnIndex, e.RowIndex].Value = FilterValue(o.ToString());
            }
            Revalidate();
            TryFireChanged();
        }
        private void TryFireChanged()
        {
            var handler = StringValueChanged;
            if (handler != null)
                handler(this, new EventArgs());
        }
        /// <summary>
        /// Keeps only digits, minus signs and dots after turning commas into dots; for example "1,5
        /// mm" becomes "1.5". Null or empty input returns an empty string.
        /// </summary>
        private string FilterValue(string s)
        {
            string c = String.Empty;
            if (String.IsNullOrEmpty(s)) return c;
            s = s.Replace(',', '.');
            foreach (char t in s)
                if ("-01234.56789".Contains(t.ToString(System.Globalization.CultureInfo.InvariantCulture))) c += t;
            return c;
        }
        /// <summary>
        /// The first column must hold numbers that strictly ascend from row to row. Values
        /// "2","2","5" mark row 1 as not ascending. A cell that fails to parse as a number is
        /// marked and skipped in the order check.
        /// </summary>
        private void ValidateFirstColumn()
        {
            string erm1 = VelnoTro.Local.TEXT.GetInterface("RANGER_COMPONENT", "ERR_MUST_BE_NUMBER");
            string erm2 = VelnoTro.Local.TEXT.GetInterface("RANGER_COMPONENT", "ERR_MUST_BE_ASCEND");
            DataGridView cells = grid;
            // Old errors are cleared first, so a grid with fewer than two rows ends up with no
            // marks at all.
            for (int i = 0; i < cells.RowCount; i++) cells[0, i].ErrorText = String.Empty;
            if (cells.RowCount < 2) return;
            System.Globalization.CultureInfo cult = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            for (int i = 1; i < cells.RowCount; i++)
            {
                object v = cells[0, i].Value;
                object ov = cells[0, i - 1].Value;
                double n = 0f, on = 0f;
                bool oOK = false;
                if (ov != null) oOK = double.TryParse(ov.ToString(), System.Globalization.NumberStyles.Number, cult, out on);
                bool vOK = false;
                if (v != null) vOK = double.TryParse(v.ToString(), System.Globalization.NumberStyles.Number, cult, out n);
                if (!vOK) cells[0, i].ErrorText = erm1;
                // Row 0 is checked only here, as the predecessor of row 1, so its number error is
                // set just once.
                if (!oOK && (i == 1)) cells[0, i - 1].ErrorText = erm1;
                if ((!oOK || !vOK)) continue;
                if (n <= on) cells[0, i].ErrorText = erm2;
            }
        }
        /// <summary>
        /// Every second-column cell must parse as an en-US number. As in the first column, a
        /// single-row grid is left unmarked.
        /// </summary>
        private void ValidateSecondColumn()
        {
            string erm1 = VelnoTro.Local.TEXT.GetInterface("RANGER_COMPONENT", "ERR_MUST_BE_NUMBER");
            DataGridView cells = grid;
            for (int i = 0; i < cells.RowCount; i++) cells[1, i].ErrorText = String.Empty;
            if (cells.RowCount < 2) return;
            System.Globalization.CultureInfo cult = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            for (int i = 0; i < cells.RowCount; i++)
            {
                object v = cells[1, i].Value;
                double n;
                bool vOK = false;
                if (v != null) vOK = double.TryParse(v.ToString(), System.Globalization.NumberStyles.Number, cult, out n);
                if (!vOK) cells[1, i].ErrorText = erm1;
            }
        }
        /// <summary>
        /// Splitting "0,1\5,2" gives rows (0,1) and (5,2). Each row needs a comma, and the row
        /// count must lie within the spinner's range.
        /// </summary>
        public void SetStringValue(string value)
        {
            // Setting the spinner to 0 runs RowCountChanged, which empties the grid before the new
            // rows are added.
            Reset();
            if (String.IsNullOrEmpty(value)) return;
            string[] rows = value.Split('\\');
            grid.Rows.Add(rows.Length);
            int tt = 0;
            foreach (string j in rows)
            {
                string[] vals = j.Split(',');
                grid[0, tt].Value = vals[0];
                grid[1, tt].Value = vals[1];
                tt++;
            }
            // The grid already has this many rows, so RowCountChanged returns early here and only
            // the spinner display is updated.
            gridSizer.Value = rows.Length;
            Revalidate();
            grid.ClearSelection();
        }
        private void Reset()
        {
            gridSizer.Value = 0;
            grid.Columns[0].HeaderText = FirstColumn;
            grid.Columns[1].HeaderText = SecondColumn;
        }
        public string GetStringValue()
        {
            string value = string.Empty;
            if (grid.RowCount == 0) return value;
            for (int i = 0; i < grid.RowCount; i++)
            {
                string delim = i > 0 ? "\\" : string.Empty;
                // A null cell adds nothing, so an empty row gives ",". The result uses the same
                // format SetStringValue reads.
                value += delim + grid[0, i].Value + "," + grid[1, i].Value;
            }
            return value;
        }
        /// <summary>
        /// Growing the count appends empty rows, and shrinking it drops rows from the end. No
        /// revalidation runs here.
        /// </summary>
        private void RowCountChanged(object sender, EventArgs e)
        {
            int n = (int)gridSizer.Value;
            if (grid.RowCount == n) return;
            grid.RowCount = n;
            TryFireChanged();
        }

        #region Getters&Setters

        public string FirstColumn
        {
            get { return _firstColumn; }
            set { 
                _firstColumn = value;
                grid.Columns[0].HeaderText = value;
            }
        }
        public string SecondColumn
        {
            get { return _secondColumn; }
            set
            {
                _secondColumn = value;
                grid.Columns[1].HeaderText = value;
            }
        }

        public string LengthLabel
        {
            get { return _lengthLabel; }
            set
            {
                _lengthLabel = value;
                sizerLabel.Text = value;
            }
        }

        #endregion
        /// <summary>
        /// With no rows, the old error marks are left as they are.
        /// </summary>
        public void Revalidate()
        {
            if (grid.RowCount < 1) return;
            ValidateFirstColumn();
            ValidateSecondColumn();
        }
    }
}
