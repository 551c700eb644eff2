/*
 * Shows one container in a two-pane window: the left grid lists each variable with its type, label
 * and value-label set. The right grid runs in virtual mode and pulls each cell from the container
 * on demand, through _rows, which maps a grid row to a container row. Setting Container rebuilds
 * both grids through FillGrids, and setting Filter recomputes only _rows through FillRows. Both
 * depend on the grids already existing. Label edits are written straight into the current
 * container and then patched into the grids. Picking an encoding reloads the shadow file into a
 * new container and raises CodePageChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Core.Interfaces;
using VelnoTro.Core.Utils;
using VelnoTro.Local;
using DSContainer.Browser.Managers;
using DSContainer.Core;
using DSContainer.Core.Calculators;
using DSContainer.Core.Variables;

namespace DSContainer.Browser
{
    /// <summary>
    /// The dataset browser: the variables of a container (name, type, labels) beside its rows,
    /// limited to the rows that pass the filter. Double-clicking a variable edits its labels in
    /// the container, which the caller takes back through Container when the browser closes.
    /// </summary>
    public class DataBrowser : Form, IDialogOwner
    {
        /// <summary>
        /// Shown in the window title only when no label was given.
        /// </summary>
        private readonly string _visibleFileName;
        /// <summary>
        /// Kept so that picking another code page can load this file again.
        /// </summary>
        private readonly string _shadowFileName;
        private readonly string _label;
        private Container _container;
        private string _filter = string.Empty;
        /// <summary>
        /// Container row index for each row of the rows grid, in grid order. With a filter that
        /// keeps rows 3 and 7, it holds {3, 7}.
        /// </summary>
        private int[] _rows;

        private readonly DataGridView _varsGrid;
        private readonly DataGridView _rowsGrid;
        private readonly ToolStripMenuItem _encodingItem;
        private readonly HotkeyManager _formKeys;

        /// <summary>
        /// Raised when the user picks another code page; the browser has then loaded the shadow
        /// file again with it.
        /// </summary>
        public event CodePageChangedHandler CodePageChanged;

        /// <summary>
        /// A null container is loaded from the shadow file with the configured code page.
        /// </summary>
        public DataBrowser(string visibleFileName, string shadowFileName, Container container, string label)
        {
            _visibleFileName = visibleFileName;
            _shadowFileName = shadowFileName;
            _label = label;

            StartPosition = FormStartPosition.CenterParent;
            KeyPreview = true;
            ShowInTaskbar = false;

            _varsGrid = CreateGrid("varsGrid");
            _varsGrid.Columns.Add("Name", GetLabel("VarName"));
            _varsGrid.Columns.Add("Type", GetLabel("VarType"));
            _varsGrid.Columns.Add("Label", GetLabel("VarLabel"));
            _varsGrid.Columns.Add("ValueLabels", GetLabel("ValueLabels"));
            // A click on the column header row gives RowIndex -1, which is ignored so EditLabels
            // always receives a real variable row.
            _varsGrid.CellDoubleClick += (sender, e) => { if (e.RowIndex >= 0) EditLabels(e.RowIndex); };

            _rowsGrid = CreateGrid("rowsGrid");
            // The grid stores no values; each visible cell is requested through CellValueNeeded.
            // Large containers are therefore not copied into the grid.
            _rowsGrid.VirtualMode = true;
            _rowsGrid.RowHeadersVisible = true;
            _rowsGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            _rowsGrid.CellValueNeeded += RowsGridCellValueNeeded;
            // Row headers show the 1-based container row, not the grid position. If the filter
            // keeps container rows 4 and 9, the headers read 5 and 10.
            _rowsGrid.RowPostPaint += (sender, e) => { _rowsGrid.Rows[e.RowIndex].HeaderCell.Value = (_rows[e.RowIndex] + 1).ToString(); };

            // The variables keep their width when the window is resized; the rows take the rest.
            var split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            // Set on Load because ClientSize is only final then. A 600-pixel-wide client gets 200,
            // while 1200 pixels or more gets the cap of 300.
            Load += (sender, e) => split.SplitterDistance = Math.Min(300, ClientSize.Width / 3);
            split.Panel1.Controls.Add(_varsGrid);
            split.Panel2.Controls.Add(_rowsGrid);

            var menu = new MenuStrip();
            _encodingItem = new ToolStripMenuItem(GetLabel("Encoding"));
            // Each encoding entry carries its code page as an int in Tag, which EncodingClick
            // unboxes.
            EncodingDispatcher.PopulateContextMenu(_encodingItem, EncodingClick);
            menu.Items.Add(_encodingItem);

            Controls.Add(split);
            Controls.Add(menu);
            MainMenuStrip = menu;

            // Escape closes the form. KeyPreview lets the form see the key even while a grid has
            // focus.
            _formKeys = new HotkeyManager
            {
                { Keys.Escape, () => Close() },
            };
            KeyDown += (sender, e) => _formKeys.ProcessEvent(sender, e);

            // Assigned last because the setter fills the grids, which must already exist.
            Container = container ?? ContainerManager.GetContainer(shadowFileName, Configuration.LabelCodePage, null);
        }

        /// <summary>
        /// The container shown. Setting it fills both grids again; null empties them.
        /// </summary>
        public Container Container
        {
            get { return _container; }
            set
            {
                _container = value;
                // Replacing the container always redraws everything, including when the same
                // instance is assigned again.
                FillGrids();
            }
        }

        /// <summary>
        /// Filter expression: only the rows for which it holds are shown. An empty filter, or one
        /// that does not parse, shows every row.
        /// </summary>
        public string Filter
        {
            get { return _filter; }
            set
            {
                // Null is stored as empty, so FillRows treats it as no filter.
                _filter = value ?? string.Empty;
                FillRows();
            }
        }

        private static DataGridView CreateGrid(string name)
        {
            // Both grids share these settings. Read-only and no user row editing mean changes
            // reach the data only through EditLabels.
            return new DataGridView
            {
                Name = name,
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
            };
        }

        private void FillGrids()
        {
            // Falls back to the file name for a null or empty label.
            string title = string.IsNullOrEmpty(_label) ? _visibleFileName : _label;
            Text = string.Format("{0} - {1}", GetLabel("Title"), title);

            _varsGrid.Rows.Clear();
            // RowCount is reset before the columns are cleared, so the virtual grid requests no
            // cell of a column that is being removed.
            _rowsGrid.RowCount = 0;
            _rowsGrid.Columns.Clear();
            // A null container leaves both grids empty. FillRows is skipped, so _rows keeps its
            // previous content.
            if (_container == null)
            {
                return;
            }
            foreach (string varName in _container.VarNames)
            {
                _varsGrid.Rows.Add(varName, VariableTypeHelper.VarTypeNameMap[_container.GetVarType(varName)].Name,
                    _container.GetVarLabel(varName), _container.GetValueLabelsName(varName));
                // Each column is named after its variable, which is how RowsGridCellValueNeeded
                // finds the variable for a cell. The columns are added in VarNames order, matching
                // the rows of the variables grid.
                int column = _rowsGrid.Columns.Add(varName, varName);
                _rowsGrid.Columns[column].ToolTipText = _container.GetVarLabel(varName);
            }
            FillRows();
        }

        private void FillRows()
        {
            if (_container == null)
            {
                return;
            }
            // Cleared first so that every path below ends with a fresh map.
            _rows = null;
            if (!string.IsNullOrEmpty(_filter))
            {
                ErrorDescriptor error;
                // Whether the filter fails with an error or returns null, the code falls through
                // to the full row list below. A bad filter therefore shows all rows instead of
                // none.
                _rows = FilterCalculator.GetFilteredData(_container, _filter, out error);
                if (error != null)
                {
                    _rows = null;
                }
            }
            if (_rows == null)
            {
                // The identity map, e.g. {0, 1, 2} for three rows, shows every row in container
                // order.
                _rows = new int[_container.Count];
                for (int i = 0; i < _rows.Length; i++)
                {
                    _rows[i] = i;
                }
            }
            // Dropping to zero first makes the virtual grid discard its cached rows. New cells are
            // then requested even when the row count is unchanged.
            _rowsGrid.RowCount = 0;
            _rowsGrid.RowCount = _rows.Length;
        }

        private void RowsGridCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // _rows translates the grid row into the container row. The value comes back as
            // display text, with value labels and formats applied by the container.
            e.Value = _container.GetValueAsString(_rowsGrid.Columns[e.ColumnIndex].Name, _rows[e.RowIndex]);
        }

        /// <summary>
        /// Edits the variable label and, for numeric variables, the value labels; a variable with
        /// no value-label set gets one named after it.
        /// </summary>
        private void EditLabels(int varIndex)
        {
            // varIndex is a row of the variables grid; it indexes VarNames because FillGrids added
            // the rows in that order.
            string varName = _container.VarNames[varIndex];
            string label = _container.GetVarLabel(varName);
            string valueLabelsName = _container.GetValueLabelsName(varName);
            // String variables can have their variable label edited, but not value labels.
            bool areValueLabelsEditable = VariableType.String != _container.GetVarType(varName);
            Dictionary<int, string> valueLabels;
            if (!_container.ValueLabels.TryGetValue(valueLabelsName, out valueLabels))
            {
                // When the variable has no value-label set yet, the editor starts from an empty
                // dictionary.
                valueLabels = new Dictionary<int, string>();
            }

            // A false return means the edit was cancelled, so nothing in the container or grids
            // changes.
            if (!LabelsEditor.EditLabels(this, ref label, ref valueLabels, areValueLabelsEditable))
            {
                return;
            }
            _container.SetVarLabel(varName, label);
            // An empty result creates no set and leaves any existing one in place.
            if (areValueLabelsEditable && valueLabels.Count > 0)
            {
                if (string.IsNullOrEmpty(valueLabelsName))
                {
                    // A new set is named after the variable and attached to it, so
                    // GetValueAsString can find it.
                    valueLabelsName = varName;
                    _container.SetValueLabelsName(varName, valueLabelsName);
                }
                _container.ValueLabels[valueLabelsName] = valueLabels;
            }
            // Columns 2 and 3 are the Label and ValueLabels columns added in the constructor.
            _varsGrid[2, varIndex].Value = label;
            _varsGrid[3, varIndex].Value = valueLabelsName;
            // Rows-grid columns share the variable order, so the same index selects this
            // variable's column.
            _rowsGrid.Columns[varIndex].ToolTipText = label;
            // Invalidate makes the visible cells be requested again, so new value labels appear at
            // once.
            _rowsGrid.Invalidate();
        }

        private void EncodingClick(object sender, EventArgs e)
        {
            var item = (ToolStripMenuItem)sender;
            int codePage = (int)item.Tag;
            // Only the clicked entry stays checked.
            foreach (ToolStripMenuItem other in _encodingItem.DropDownItems)
            {
                other.Checked = other == item;
            }
            // The shadow file is reloaded with the chosen code page, and the setter refills both
            // grids. Label edits held by the container shown before are not carried over.
            Container = ContainerFacade.Load(_shadowFileName, codePage, null);
            if (CodePageChanged != null)
            {
                // Handlers receive the code page and the newly loaded container.
                CodePageChanged(codePage, _container);
            }
        }

        private static string GetLabel(string key)
        {
            // Every caption of the form is fetched through this one call, with "Browser" as the
            // first argument.
            return TEXT.GetInterface("Browser", key);
        }
    }
}
