/*
 * Tests grid input in two ways. One is a GridInputControl hosted on a shown form, with columns and
 * named rules pushed by OptionsColumnBuilder. The other is a GridModel used directly over a
 * DataTable, for rules, moves and the stored form. The constructor makes a private session whose
 * English interface file supplies the error texts and column header the tests compare against. It
 * then drops the cached session and texts so they are read again from there, and Dispose drops
 * them again before deleting the folder. Stored builds the stored string a grid takes and gives
 * back: each cell is UTF-8 Base64, cells are joined by commas and rows by backslashes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GridInput;
using VelnoTro.Config;
using VelnoTro.Local;
using WinFormsGridInput.Columns;
using WinFormsGridInput.DataParcer;
using WinFormsGridInput.Localizers;
using WinFormsGridInput.Validators;
using Xunit;

namespace VelnoTro.Tests
{
    /// <summary>
    /// Grid input (WinFormsGridInput): a GridInputControl on a form, its columns from ColumnOptions, rules by
    /// name as the INI column builder (VelnoTro.Controls) pushes them; error texts come from a session folder
    /// of the test's own.
    /// </summary>
    public class GridInputTests : IDisposable
    {
        private readonly string _root;

        public GridInputTests()
        {
            _root = Path.Combine(Path.GetTempPath(), "grid_" + Guid.NewGuid().ToString("N"));
            // The settings file is fixed by whichever test reads it first; it is kept out of the
            // user's home and its folder made again in case that test removed it.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "velnotro_tests_config"));
            // The folder of the settings file is created again here, since an earlier test may
            // have removed it.
            Directory.CreateDirectory(Path.GetDirectoryName(Configuration.ConfigFileName()));
            string ini = Path.Combine(_root, "session", "INI");
            Directory.CreateDirectory(ini);
            Directory.CreateDirectory(Path.Combine(_root, "session", "ADO"));
            // Each release language gets empty files first; the English interface file is then
            // overwritten below with real texts.
            foreach (string lang in LanguageManager.GetReleaseLanguages().Split())
                foreach (string file in new[] { "interface_", "fields_", "strings_" })
                    File.WriteAllText(Path.Combine(ini, file + lang + ".ini"), "");
            // The VARCOMPONENT_COMPONENT texts are the rule errors the tests compare against. "Not
            // a list of variables: {0}" takes the wrong value, as in the check on hhid 2region.
            // The GRID_PROGS section pairs with the grid tag PROGS that WithGrid sets, giving NAME
            // its header "Programme".
            File.WriteAllText(Path.Combine(ini, "interface_ENG.ini"),
                "[VARCOMPONENT_COMPONENT]\r\nCellRequired=A value is needed\r\nERR_NOTANUM=Not a number\r\n" +
                "ERR_NOTVARLIST=Not a list of variables: {0}\r\nDuplicateRowError=Repeated value\r\n" +
                "[GRID_PROGS]\r\nNAME=Programme\r\n");
            Configuration.WriteStringValue("APPLICATIONS", "VELNOTRO_session", Path.Combine(_root, "session"));
            Configuration.CommitIniSettings();
            // Forgetting must follow the commit, so the next read of the session and texts sees
            // this test's folder.
            ForgetSession();
        }

        public void Dispose()
        {
            ForgetSession();
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// The session folder and the cached texts are kept for the life of the process; they
        /// are dropped so that this test and the next read the folder their settings name.
        /// </summary>
        private static void ForgetSession()
        {
            // GetField returns null for a missing field, so the SetValue calls would then throw
            // NullReferenceException.
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
            typeof(VelnoTro_Session).GetField("_SingleSession", flags).SetValue(null, null);
            typeof(TEXT).GetField("_singletonInstance", flags).SetValue(null, null);
        }

        /// <summary>
        /// Columns from ColumnOptions, pushed into the model as IniColumnBuilder does: the
        /// model's own required/duplicate rules, then the named cell checks.
        /// </summary>
        private class OptionsColumnBuilder : IColumnBuilder
        {
            /// <summary>
            /// Maps each column tag to its space-separated rule names. Add fills this and Columns
            /// together, and Dictionary.Add throws on a repeated tag.
            /// </summary>
            private readonly Dictionary<string, string> _checks = new Dictionary<string, string>();

            public OptionsColumnBuilder Add(string tag, bool required, bool duplicates, string checks)
            {
                Columns.Add(tag, new ColumnOptions { IsRequired = required, AllowDuplicates = duplicates });
                _checks.Add(tag, checks);
                return this;
            }

            public IDictionary<string, ColumnOptions> Columns { get; } = new Dictionary<string, ColumnOptions>();

            /// <summary>
            /// Nothing to build, because Add already filled Columns.
            /// </summary>
            public void BuildColumns() { }

            public void PushColumns(GridModel model)
            {
                foreach (var column in Columns)
                {
                    // The column is added with its required and duplicate flags before any named
                    // rule is attached to it.
                    model.AddColumn(column.Key, column.Value.IsRequired, column.Value.AllowDuplicates);
                    // RemoveEmptyEntries makes an empty check string add no rule, and also
                    // tolerates repeated spaces.
                    foreach (string name in _checks[column.Key].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        model.AddValidationRule(column.Key, RulesContainer.InstantiateRuleByName(name));
                }
            }
        }

        private static string Stored(params string[][] rows)
        {
            // For example, Stored(new[] { "a", "1" }) gives "YQ==,MQ==", and an empty cell gives
            // an empty string between commas. The Base64 alphabet has no comma or backslash, so
            // any cell text fits.
            return string.Join("\\", rows.Select(r => string.Join(",",
                r.Select(c => Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(c))))));
        }

        private static DataGridView CoreGrid(Control c)
        {
            // Single throws unless the control has exactly one DataGridView child.
            return c.Controls.OfType<DataGridView>().Single();
        }

        private static string CellError(GridInputControl grid, int row, string tag)
        {
            // Errors live on the bound DataRow, not the grid cell. GetColumnError returns "" for a
            // cell with no error.
            return ((DataRowView)CoreGrid(grid).Rows[row].DataBoundItem).Row.GetColumnError(tag);
        }

        private static void WithGrid(OptionsColumnBuilder columns, Action<GridInputControl> test)
        {
            using (var form = new Form())
            {
                var grid = new GridInputControl { Dock = DockStyle.Fill, TagVelnotro = "PROGS" };
                form.Controls.Add(grid);
                // Columns are pushed before the form is shown; the second argument is left null.
                grid.InitializeGrid(columns, null);
                form.Show();
                // Showing the form and pumping messages lets the DataGridView create its handle
                // and rows before the test touches them. The using disposes the form afterwards.
                Application.DoEvents();
                test(grid);
            }
        }

        [Fact]
        public void GridTakesTheStoredRowsValidatesThemAndGivesTheValueBack()
        {
            var columns = new OptionsColumnBuilder()
                .Add("NAME", true, false, "")
                .Add("AMOUNT", false, true, "number")
                .Add("VARS", false, true, "varlist");
            WithGrid(columns, grid =>
            {
                // Both rows pass all rules: NAME is filled, the amounts are numbers, and the
                // variable lists are valid or empty.
                string stored = Stored(new[] { "cash", "100", "hhid region" }, new[] { "food", "20", "" });
                grid.SetStringValue(stored);

                Assert.Equal(2, grid.RowCount);
                Assert.Equal("Programme", CoreGrid(grid).Columns["NAME"].HeaderText);
                Assert.True(grid.IsValid);
                // The value given back is the same string that was set, byte for byte.
                Assert.Equal(stored, grid.StringValue);

                var changes = new List<GridValueChangedArgs>();
                grid.GridValuesChanged += (s, e) => changes.Add(e);
                grid.SetValueAt(1, "AMOUNT", "twenty");
                // "hhid 2region" fails varlist because of the name starting with a digit, as in
                // ACellRuleFlagsTheWrongValueAndPassesTheRightAndTheEmpty.
                grid.SetValueAt(0, "VARS", "hhid 2region");

                Assert.Contains(changes, e => e.IsCell && e.ColumnTag == "AMOUNT" && e.RowIndex == 1);
                Assert.Equal("twenty", grid.GetValueAt(1, "AMOUNT"));
                Assert.False(grid.IsValid);
                Assert.Equal("Not a number", CellError(grid, 1, "AMOUNT"));
                Assert.Equal("Not a list of variables: hhid 2region", CellError(grid, 0, "VARS"));
                Assert.Equal("", CellError(grid, 0, "AMOUNT"));
                // Invalid values are still kept in the string value; validation only marks the
                // cells.
                Assert.Equal(Stored(new[] { "cash", "100", "hhid 2region" }, new[] { "food", "twenty", "" }), grid.StringValue);
            });
        }

        [Fact]
        public void AValueTypedIntoTheNewRowJoinsTheValue()
        {
            WithGrid(new OptionsColumnBuilder().Add("NAME", false, true, ""), grid =>
            {
                DataGridView dgv = CoreGrid(grid);
                // On an empty grid, row 0 is the new row, so this mimics a user typing into it and
                // leaving the cell.
                dgv.CurrentCell = dgv.Rows[0].Cells[0];
                dgv.BeginEdit(true);
                dgv.EditingControl.Text = "cash";
                dgv.NotifyCurrentCellDirty(true);
                dgv.EndEdit();

                Assert.Equal(1, grid.RowCount);
                // The model holds one row while the grid shows two, the extra being the new row.
                Assert.Equal(2, dgv.Rows.Count);
                Assert.Equal(Stored(new[] { "cash" }), grid.StringValue);
            });
        }

        [Fact]
        public void RowsSetByCodeShowInTheGridAndAreEditedThere()
        {
            WithGrid(new OptionsColumnBuilder().Add("NAME", false, true, "").Add("AMOUNT", false, true, ""), grid =>
            {
                grid.SetStringValue(Stored(new[] { "cash", "1" }));
                DataGridView dgv = CoreGrid(grid);
                // One stored row plus the new row.
                Assert.Equal(2, dgv.Rows.Count);
                Assert.Equal("cash", dgv.Rows[0].Cells["NAME"].Value);

                dgv.CurrentCell = dgv.Rows[0].Cells["AMOUNT"];
                dgv.BeginEdit(true);
                dgv.EditingControl.Text = "2";
                dgv.NotifyCurrentCellDirty(true);
                dgv.EndEdit();
                Assert.Equal(Stored(new[] { "cash", "2" }), grid.StringValue);
            });
        }

        /// <summary>
        /// A column editor as the module grids' variable and number editors are: a control the
        /// grid's template cell hosts.
        /// </summary>
        private class TextEditor : TextBox, VelnoTro.Core.Interfaces.IGridEditor
        {
            /// <summary>
            /// Both the stored and the displayed value are simply the box's text.
            /// </summary>
            public string StringValue { get { return Text; } set { Text = value; } }
            public string DisplayValue { get { return Text; } }
            public void InitializeControl(object arg) { }
            public void PrepareControl() { }
            public void OnKeyPressed(KeyPressEventArgs e) { }
            public void OnAltDown() { }
        }

        /// <summary>
        /// A row typed into the new row and then cleared, as a user removes a row, below a stored
        /// row or as the only row; each edit ends as the user moves to the new row (Return from the
        /// cell or a click there), and a row typed there again joins the value.
        /// </summary>
        [Theory]
        [InlineData(1)]
        [InlineData(0)]
        public void ARowWhoseCellsAreClearedInTheGridLeavesTheValue(int storedRows)
        {
            var columns = new OptionsColumnBuilder().Add("NAME", false, true, "").Add("AMOUNT", false, true, "");
            // The editor type makes the editing control host a TextEditor as its first child,
            // which the loop below writes through.
            columns.Columns["NAME"].EditorType = typeof(TextEditor);
            WithGrid(columns, grid =>
            {
                // Either no stored row or the single row food/2, chosen by the theory data.
                string[][] rows = new[] { new[] { "food", "2" } }.Take(storedRows).ToArray();
                grid.SetStringValue(Stored(rows));
                DataGridView dgv = CoreGrid(grid);
                // "cash" joins the value and "" then clears that same row, which removes it. With
                // the row gone, index storedRows is the new row again, so "fuel" joins as a fresh
                // row.
                foreach (string name in new[] { "cash", "", "fuel" })
                {
                    dgv.CurrentCell = dgv.Rows[storedRows].Cells["NAME"];
                    Application.DoEvents();
                    dgv.BeginEdit(true);
                    ((VelnoTro.Core.Interfaces.IGridEditor)dgv.EditingControl.Controls[0]).StringValue = name;
                    dgv.NotifyCurrentCellDirty(true);
                    // Moving the current cell to the new row ends the edit, as a user's Return or
                    // click would.
                    dgv.CurrentCell = dgv.Rows[dgv.NewRowIndex].Cells["NAME"];
                    Application.DoEvents();
                    // A cleared name leaves only the stored rows; otherwise the typed row joins
                    // with an empty AMOUNT.
                    string[][] value = name == "" ? rows : rows.Concat(new[] { new[] { name, "" } }).ToArray();
                    Assert.Equal(Stored(value), grid.StringValue);
                }
            });
        }

        [Fact]
        public void RowsPastedFromTheClipboardLandBelowTheOthersUpToTheRowLimit()
        {
            WithGrid(new OptionsColumnBuilder().Add("NAME", false, true, "").Add("AMOUNT", false, true, "number"), grid =>
            {
                // One stored row plus three pasted rows would make four. With a limit of three,
                // only food and fuel land and rent is dropped.
                grid.MaxRowCount = 3;
                grid.SetStringValue(Stored(new[] { "cash", "1" }));
                // Tabs separate cells and CRLF separates rows.
                Clipboard.SetText("food\t2\r\nfuel\t3\r\nrent\t4\r\n");
                grid.PasteFromClipboard();

                Assert.Equal(3, grid.RowCount);
                Assert.Equal("fuel", grid.GetValueAt(2, "NAME"));
                // Once the limit is reached the grid stops offering a new row.
                Assert.False(CoreGrid(grid).AllowUserToAddRows);
            });
        }

        [Fact]
        public void EveryRuleTheColumnBuilderNamesIsFoundByName()
        {
            foreach (string name in new[] { "number", "numlist", "numlistshortexplist", "expression", "varlist",
                         "variable_dummy", "varnum", "varexpr", "varnumexpr", "CellRequired", "DuplicateRowError" })
                Assert.Equal(name, RulesContainer.InstantiateRuleByName(name).RuleName);
            // An unknown rule name gives null rather than throwing.
            Assert.Null(RulesContainer.InstantiateRuleByName("nosuchrule"));
        }

        [Theory]
        [InlineData("number", "12", "1 2")]
        [InlineData("numlist", "1 2 3", "1  2")]
        [InlineData("numlistshortexplist", "1 >=5 <2", "1 >= 5")]
        [InlineData("expression", "age >= 18", "age >= x")]
        [InlineData("varlist", "age sex", "age 1sex")]
        [InlineData("varnum", "age", "1age")]
        [InlineData("varnumexpr", "age<3", "age<x")]
        public void ACellRuleFlagsTheWrongValueAndPassesTheRightAndTheEmpty(string rule, string right, string wrong)
        {
            // Each wrong value breaks its rule in one place, such as "1 2" for a single number or
            // the double space in "1  2". The empty value must pass every cell rule, because
            // emptiness is left to CellRequired.
            IValidationRule check = RulesContainer.InstantiateRuleByName(rule);
            check.Validate(right);
            Assert.Null(check.Error);
            check.Validate(wrong);
            Assert.NotNull(check.Error);
            check.Validate("");
            Assert.Null(check.Error);
        }

        private static GridModel Model(DataTable table, string column, bool required, bool duplicates)
        {
            // A model over the given table with a GridValidator on the same table; the first
            // arguments are null.
            var model = new GridModel(null, table, new GridValidator(table, null));
            model.AddColumn(column, required, duplicates);
            return model;
        }

        [Fact]
        public void DuplicatesFlagEveryCopyOfTheRepeatedValueOnly()
        {
            var table = new DataTable();
            var model = Model(table, "NAME", false, false);
            model.AddContent(new ClipboardParser(), "a\r\nb\r\na");
            model.Validate();

            Assert.False(model.IsValid);
            // Both copies of "a" are flagged and "b" gets an empty error.
            Assert.Equal(new[] { "Repeated value", "", "Repeated value" },
                table.Rows.Cast<DataRow>().Select(r => r.GetColumnError("NAME")).ToArray());
        }

        /// <summary>
        /// A required column holds no DBNull: an empty pasted or stored cell keeps the column's
        /// empty default, so the row is taken and the required rule flags it.
        /// </summary>
        [Fact]
        public void AnEmptyRequiredCellIsTakenAndFlagged()
        {
            var table = new DataTable();
            var model = Model(table, "NAME", true, true);
            model.AddColumn("AMOUNT", false, true);
            // The stored form is ",NQ==": an empty NAME and an AMOUNT of 5.
            model.AddContent(new CSVParser(), Stored(new[] { "", "5" }));
            model.Validate();

            Assert.Equal(1, model.RowCount);
            Assert.False(model.IsValid);
            Assert.Equal("A value is needed", table.Rows[0].GetColumnError("NAME"));
        }

        [Fact]
        public void RowsMoveAndARowEmptiedByAnEditGoes()
        {
            var table = new DataTable();
            var model = Model(table, "NAME", false, true);
            model.AddContent(new ClipboardParser(), "a\r\nb\r\nc");
            // Moves row 0 to index 2: a b c becomes b c a.
            model.ChangeRow(0, 2);
            Assert.Equal("b c a", string.Join(" ", table.Rows.Cast<DataRow>().Select(r => r[0])));

            // Emptying row 1's only cell, which held c, removes that row from the table without
            // any model call.
            table.Rows[1][0] = "";
            Assert.Equal("b a", string.Join(" ", table.Rows.Cast<DataRow>().Select(r => r[0])));
        }

        [Fact]
        public void PastedRowsAreValidatedAsTheyGoIn()
        {
            var table = new DataTable();
            var model = Model(table, "NAME", false, false);
            // No Validate call is made here; AddContent alone has already flagged the second "a".
            model.AddContent(new ClipboardParser(), "a\r\nb\r\na");

            Assert.False(model.IsValid);
            Assert.Equal("Repeated value", table.Rows[2].GetColumnError("NAME"));
        }

        [Fact]
        public void TheStoredFormKeepsCommasBackslashesAndNonAsciiText()
        {
            var table = new DataTable();
            var model = Model(table, "NAME", false, true);
            model.AddColumn("NOTE", false, true);
            // One pasted row: the tab splits it into NAME "a,b\c" and NOTE "Да".
            model.AddContent(new ClipboardParser(), "a,b\\c\tДа");
            string stored = model.SaveData(new CSVParser());

            var again = new DataTable();
            var other = Model(again, "NAME", false, true);
            other.AddColumn("NOTE", false, true);
            other.AddContent(new CSVParser(), stored);
            // Both cells come back intact after the save and load through the stored form.
            Assert.Equal(new object[] { "a,b\\c", "Да" }, again.Rows[0].ItemArray);
        }
    }
}
