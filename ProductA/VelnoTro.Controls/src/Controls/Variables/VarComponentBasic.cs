/*
 * A WinForms user control for entering one or more variable names into a combo box, with the
 * drop-down list filled from a variables collection. Construction builds a two-column layout: the
 * combo fills the first column, and the second column stays at zero width until an error icon
 * needs 16 pixels. The control registers with VariablesDispatcher, and the list arrives through
 * SetCollection, which fills the drop-down, enables the combo only when variables exist, and
 * revalidates. Text reaches the combo by typing, by drag-and-drop, or through an Alt+Insert modal
 * picker with a filterable grid; in multi-select mode, names are appended separated by spaces.
 * Every text change raises StringValueChanged and reruns the virtual IsContentOK check, which
 * drives the error provider.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Media;
using System.Windows.Forms;

using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Library;
using VelnoTro.Utils;
using Local = VelnoTro.Local;
using VelnoTro.Config;
using VelnoTro.Controls.InputControls;

namespace VelnoTro.Controls.Variables
{
    /// <summary>
    /// Serves both as a standalone input and as a grid cell editor. InitializeControl marks the
    /// grid-editor case, and in that case entering the control no longer asks the host module to
    /// show its variables list.
    /// </summary>
    public class VarComponentBasic : UserControl, IVarSelectingComponent, VelnoTro.Core.Interfaces.IVarlistAwareComponent, IInputVarComboMarkup, IGridEditor
    {
        /// <summary>
        /// Drop-down items are painted with this brush whenever their back color differs from the
        /// window color, which sets highlighted items apart from regular ones.
        /// </summary>
        protected static readonly Brush BackColorMarker = Brushes.GreenYellow;
        protected static readonly Brush BackColorRegular = SystemBrushes.Window;

        private const string VarlistSeparator = " ";
        /// <summary>
        /// This event is fired whenever the composing string value is changed by the user.
        /// </summary>
        public EventHandler StringValueChanged;
        /// <summary>
        /// Set only by InitializeControl; when true, ActivateVariablesTab returns at once.
        /// </summary>
        private bool _isGridEditor;

        /// <summary>
        /// Set by SetErrorCondition() and cleared by ClearErrorCondition(). While it is true,
        /// further SetErrorCondition(true, ...) calls leave the icon and message as they are.
        /// RevalidateInternalErrors does not touch this flag.
        /// </summary>
        private bool _errorState;

        /// <summary>
        /// Static, so one dispatcher is shared by every instance, and RegisterModulesDispatcher
        /// replaces it for all of them. While it is null, status text and variables-tab activation
        /// do nothing.
        /// </summary>
        protected static IModulesDispatcher _modulesDispatcher;

        public static void RegisterModulesDispatcher(IModulesDispatcher dispatcher)
        {
            _modulesDispatcher = dispatcher;
        }

        /// <summary>
        /// Passed together with message keys to TEXT.GetString when the error text is built.
        /// </summary>
        private string _moduleTag = string.Empty;
        private readonly ErrorProvider _ep = new ErrorProvider();

        /// <summary>
        /// Holds the control's actual value in its Text; the Selector drop-down is embedded inside
        /// it.
        /// </summary>
        private EXTCombo _extCombo1;
        /// <summary>
        /// Replaced by a fresh panel in InitializeInput before any use.
        /// </summary>
        private TableLayoutPanel _grid = new TableLayoutPanel();

        /// <summary>
        /// Captured before the combo is switched to red in CommonCTR, and restored when
        /// VarCollectionID is assigned. The text therefore shows in red until a collection ID is
        /// set.
        /// </summary>
        private Color _defaultColor;
        private bool _allowMultiVarSelect;
        private string _inputTag;
        private System.Windows.Forms.DataGridView _varsGrid;
        private System.Windows.Forms.TextBox _filterTextBox;
        private System.Windows.Forms.Label _noVarsLabel;

        /// <summary>
        /// Owner-drawn list whose item indices are read back as indices into Vlist.Items by the
        /// draw and selection handlers, so both must hold the same order.
        /// </summary>
        protected MultiSelect4Combo Selector { get; private set; }

        public VarComponentBasic()
        {
            CommonCTR();
        }

        /// <summary>
        /// InitializeInput must run before the following lines, because it creates _extCombo1,
        /// which they read and subscribe to.
        /// </summary>
        private void CommonCTR()
        {
            // Default that the host later overrides through InitializeControlCommon.
            AllowConstants = true;

            // BASIC - addition
            InitializeInput();

            _defaultColor = _extCombo1.ForeColor;
            _extCombo1.ForeColor = Color.Red;
            _extCombo1.KeyDown += kdown;
        }

        private void kdown(object sender, KeyEventArgs e)
        {
            // The equality test requires Alt alone; Ctrl+Alt+Insert or Shift+Alt+Insert do not
            // open the picker.
            if (e.KeyCode == Keys.Insert && ModifierKeys == Keys.Alt)
            {
                // Returns an empty string when the dialog is cancelled or no row is current, and
                // in that case the text is left unchanged.
                var s = GetVariableSelection();
                if (!string.IsNullOrEmpty(s))
                {
                    if (!AllowMultiVarSelect)
                    {
                        SetStringValue(s);
                    }
                    else
                        // allow multiselect
                    {
                        // Example: text "age" and chosen "sex" give "age sex"; empty text gives
                        // "sex", because Trim removes the leading space. Unlike drag-drop, this
                        // path does not check whether the name is already present.
                        _extCombo1.Text = (_extCombo1.Text + " " + s).Trim();
                    }
                    // Places the caret after the inserted name so that typing continues at the
                    // end.
                    _extCombo1.SelectionStart = _extCombo1.Text.Length;
                }
            }
        }

        // BASIC - addition
        /// <summary>
        /// Builds the combo input controls and wires up event handlers.
        /// </summary>
        private void InitializeInput()
        {
            this._extCombo1 = new EXTCombo();
            Selector = new MultiSelect4Combo();
            // 
            // _extCombo1
            // 
            this._extCombo1.Anchor =
            ((AnchorStyles)
             (AnchorStyles.Top | AnchorStyles.Right));
            // Embeds the list inside the combo so that it acts as the combo's drop-down.
            this._extCombo1.AddControl(Selector);
            this._extCombo1.Dock = DockStyle.Fill;
            //
            // VarComponent
            //
            this.Dock = DockStyle.Fill;
            // Column 0 takes 100 percent for the combo. Column 1 has an absolute width of 0 and is
            // reserved for the error icon; SetErrorCondition widens it to 16 and shrinks it back
            // to 0.
            this._grid = new System.Windows.Forms.TableLayoutPanel();
            this._grid.ColumnCount = 2;
            this._grid.RowCount = 1;
            this._grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._grid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 0));
            this._grid.Parent = this;
            this._grid.Dock = DockStyle.Fill;
            this._extCombo1.Parent = this._grid;
            this._grid.SetCellPosition(this._extCombo1, new TableLayoutPanelCellPosition(0, 0));

            this.Margin = new Padding(0);
            this._extCombo1.Margin = new Padding(0);
            this._grid.Margin = new Padding(0);

            //
            // multiselect1
            //
            Selector.DrawMode = DrawMode.OwnerDrawVariable;

            // Must follow the creation of both Selector and _extCombo1, because every handler is
            // attached to one of them or to this control.
            BindEvents();

            // At this point the collection ID is still empty; the VarCollectionID setter
            // unregisters the control and registers it again once the host supplies an ID.
            VariablesDispatcher.RegisterVarListener(this);
        }

        // BASIC - addition
        private void BindEvents()
        {
            Selector.DrawItem += MultiSelect4Combo1DrawItem;
            Selector.MouseClick += MultiSelect4Combo1MouseClick;
            Selector.MeasureItem += MultiSelect4Combo1MeasureItem;
            Selector.SelectedIndexChanged += MultiSelect4Combo1SelectedIndexChanged;
            Selector.KeyPress += MultiSelect4Combo1KeyPress;
            Selector.MeasureItem += MultiSelect4Combo1MeasureItem;
            Selector.LostFocus += MultiSelect4Combo1LostFocus;

            _extCombo1.DragDrop += ExtCombo1DragDrop;
            _extCombo1.MouseEnter += ExtCombo1MouseEnter;
            _extCombo1.DragEnter += ExtCombo1DragEnter;
            _extCombo1.MouseLeave += ExtCombo1MouseLeave;
            _extCombo1.TextChanged += ExtCombo1TextChanged;

            Leave += VarComponentLeave;
            Enter += VarComponentEnter;
            RightToLeftChanged += VarComponentRightToLeftChanged;
        }

        private void VarComponentRightToLeftChanged(object sender, System.EventArgs e)
        {
            Trace.WriteLine(string.Format("{0} VarComponent_RightToLeftChanged: {1}", DateTime.Now.TimeOfDay.ToString(), this.Name));

            // Sets the error icon's side to match the control's reading direction.
            if (_ep == null)
                return;
            var isRtl = this.RightToLeft == RightToLeft.Yes;
            _ep.RightToLeft = isRtl;
        }

        /// <summary>
        /// Initializes the control given the host provided input parameters.
        /// </summary>
        public void InitializeControl(object arg)
        {
            // arg is expected to be a VariableInputParameters; with any other object, opts is null
            // and InitializeControlCommon fails when it reads its properties.
            VariableInputParameters opts = arg as VariableInputParameters;

            InitializeControlCommon(opts);
            // Set after the common setup, so that only the host grid path marks the control as a
            // grid editor.
            _isGridEditor = true;
        }

        /// <summary>
        /// Initializes the control given the host provided input parameters.
        /// </summary>
        public void InitializeControlCommon(VariableInputParameters opts)
        {
            // The setter also switches the combo font to italic or regular.
            AllowMultiVarSelect = opts.AllowMultiVarSelect;
            AllowFactorVariables = opts.AllowFactorVariables;
            AllowConstants = opts.AllowConstants;
            // Assigned last; the setter re-registers with VariablesDispatcher under the new level
            // and restores the default text color.
            VarCollectionID = opts.Level;
        }

        public void PrepareControl()
        {
            // Changing RightToLeft raises RightToLeftChanged, which also mirrors the setting onto
            // the error provider.
            RightToLeft = Local.LanguageManager.CurrentLanguageIsRightToLeft
                ? RightToLeft.Yes
                : RightToLeft.No;
        }

        /// <summary>
        /// The string representation for the displayed content of the control. It is a readonly property.
        /// In this particular control it is the same value as <see cref="StringValue"/> property.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DisplayValue
        {
            get { return StringValue; }
        }

        /// <summary>
        /// The string representation for the value stored internally within the control. It is a read write property.
        /// In this particular control it is read from and written to the text portion of the <see cref="EXTCombo"/> control.
        /// </summary>
        public string StringValue
        {
            get
            {
                return GetStringValue();
            }
            set
            {
                SetStringValue(value);
            }
        }

        public string GetStringValue()
        {
            return _extCombo1.Text;
        }

        public void SetStringValue(string value)
        {
            // Null becomes an empty string. Assigning Text fires TextChanged, which raises
            // StringValueChanged and revalidates.
            if (string.IsNullOrEmpty(value))
            {
                value = string.Empty;
            }
            _extCombo1.Text = value;
        }

        public void OnKeyPressed(KeyPressEventArgs e)
        {
            // When grid editing starts with a keystroke, the typed character replaces the whole
            // text, and the caret is placed after it.
            _extCombo1.Text = e.KeyChar.ToString();
            _extCombo1.SelectionStart = _extCombo1.Text.Length;
        }

        public void OnAltDown()
        {
        }

        public bool EditorEnabled()
        {
            return _extCombo1.Enabled;
        }

        /// <summary>
        /// The host provided input parameter specifying if multiple variable selection is allowed.
        /// </summary>
        public bool AllowMultiVarSelect
        {
            get
            {
                return _allowMultiVarSelect;
            }
            set
            {
                _allowMultiVarSelect = value;
                // Builds a new Font from the current one on every assignment; italic text marks
                // multi-select mode to the user.
                _extCombo1.Font = new Font(_extCombo1.Font, value ? FontStyle.Italic : FontStyle.Regular);
            }
        }

        public bool AllowFactorVariables { get; set; }

        public bool AllowConstants { get; set; }

        public string ModuleTag
        {
            get
            {
                return _moduleTag;
            }
        }

        public MetaVariablesCollection Vlist { get; private set; }

        public string VarCollectionID
        {
            get
            {
                return _varCollectionID;
            }
            set
            {
                // The listener is removed and added again around the assignment, so that the new
                // registration happens with the new ID in place.
                VariablesDispatcher.UnregisterVarListener(this);
                _varCollectionID = value;
                VariablesDispatcher.RegisterVarListener(this);
                // Ends the red-text state set in CommonCTR.
                _extCombo1.ForeColor = _defaultColor;
            }
        }

        // BASIC - modification
        public void SetModuleTag(string argModuleTag)
        {
            _moduleTag = argModuleTag;
        }

        // BASIC - modification
        public void SetCollection(MetaVariablesCollection c)
        {
            // Clearing first keeps repeated calls from piling up items.
            Selector.Items.Clear();

            Vlist = c;
            var hasVariables = false;

            // A null collection, or one with no items, leaves hasVariables false and so disables
            // the combo. Drag-drop and the drop-down then do nothing, because both depend on the
            // combo being enabled.
            if (null != Vlist)
            {
                if (Vlist.Items.Count > 0)
                {
                    hasVariables = true;
                }

                var itemsToAdd = c.GiveVariablesList();

                // These strings are what the drop-down shows, while DrawItem and the selection
                // handler read Vlist.Items at the same index for color and label.
                Selector.Items.AddRange(itemsToAdd);
            }

            _extCombo1.Enabled = hasVariables;

            // Clearing first resets _errorState, so the result of the new check is shown instead
            // of being blocked by an earlier error.
            ClearErrorCondition();
            RevalidateInternalErrors();
        }

        // BASIC - modification
        public void SetStatusText(string statusText)
        {
            // Status text goes to whichever module the dispatcher reports as current; without a
            // dispatcher or a module, the text is dropped.
            if (null == _modulesDispatcher)
                return;
            var parentModule = _modulesDispatcher.GetCurrentModule();
            if (null != parentModule)
            {
                parentModule.SetStatusText(statusText);
            }
        }
        public void SetErrorCondition()
        {
            // The worker is called before the flag is set, because it skips its work once
            // _errorState is already true.
            SetErrorCondition(true);
            _errorState = true;

        }

        public void ClearErrorCondition()
        {
            // The flag is cleared first, so that a later SetErrorCondition(true, ...) is not
            // blocked.
            _errorState = false;
            SetErrorCondition(false);
        }

        /// <summary>
        /// Passes "ERROR" as msg to TEXT.GetString, together with ModuleTag.
        /// </summary>
        public void SetErrorCondition(bool value) { SetErrorCondition(value, "ERROR"); }

        // BASIC - modification
        public void SetErrorCondition(bool value, string msg)
        {
            if (value)
            {
                // With _errorState already set, the icon and message stay unchanged.
                if (!_errorState)
                {
                    if (_ep != null)
                    {
                        _ep.Icon = InputContainer.GetExclamationIcon();
                        _ep.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                        _ep.RightToLeft = VelnoTro.Local.LanguageManager.CurrentLanguageIsRightToLeft;
                        _ep.SetError(_extCombo1, Local.TEXT.GetString(msg, ModuleTag));
                        // Opens the reserved column so that the error icon has room next to the
                        // combo.
                        _grid.ColumnStyles[1].Width = 16F;
                    }
                }
            }
            else
            {
                // when the error state is cleared the error is cleared also
                if (_ep != null)
                {
                    _ep.Clear();
                }

                _grid.ColumnStyles[1].Width = 0; // setting the width to 0 makes sure that the text box is fully visible
            }
        }

        // BASIC - modification
        private void ActivateVariablesTab()
        {
            // Returns early for a grid editor, when no dispatcher or module is present, or while
            // the module is still loading. Otherwise it asks the module to show the list for this
            // control's collection ID.
            if (_isGridEditor)
                return;
            if (null == _modulesDispatcher)
                return;
            VelnoTro.Core.Interfaces.IModuleExt parentModule = _modulesDispatcher.GetCurrentModule();
            if (null == parentModule)
                return;

            if (parentModule.ModuleInfo.ModuleIsLoading)
                return;

            parentModule.TryShowVariablesList(VarCollectionID);
        }

        // BASIC - addition
        private void MultiSelect4Combo1MouseClick(object sender, MouseEventArgs e)
        {
            // The delegate is copied to a local before the null check, so the call uses the same
            // value that was tested.
            UpdateComboHandler ch = Selector.UpdateComboDelegate;
            if (null != ch)
            {
                ch();
            }
        }

        // BASIC - addition
        private void MultiSelect4Combo1KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter and Space trigger the update; other keys pass through to the list
            // unchanged.
            if ((e.KeyChar == '\r') | (e.KeyChar == ' '))
            {
                UpdateComboHandler ch = Selector.UpdateComboDelegate;
                if (null != ch)
                {
                    ch();
                }
            }
        }

        // BASIC - modification (some aspects moved to IInputVarComboMarkup)
        private void MultiSelect4Combo1DrawItem(object sender, DrawItemEventArgs e)
        {
            // Nothing is drawn while no variables are present. e.Index is used directly as an
            // index into Vlist.Items, which relies on the list and Vlist having the same order.
            if (null == Vlist)
                return;
            if (Vlist.Items.Count == 0)
                return;

            Brush backBrush = e.BackColor == SystemColors.Window ? BackColorRegular : BackColorMarker;
            var v = Vlist.Items[e.Index];

            // Text color comes from the variable itself through VariableDecorator, while the text
            // comes from the list item.
            Brush newColor = VariableDecorator.DisplayBrush(v);
            StringFormat drawFormat = StringFormat.GenericDefault;
            if (RightToLeft == RightToLeft.Yes)
            {
                drawFormat.FormatFlags = StringFormatFlags.DirectionRightToLeft;
            }
            else
            {
                // The flag is cleared explicitly, so a left-to-right control draws left-to-right
                // even if the format already carried the flag.
                drawFormat.FormatFlags &= ~StringFormatFlags.DirectionRightToLeft;
            }
            string txt = ((MultiSelect4Combo)sender).Items[e.Index].ToString();
            e.Graphics.FillRectangle(backBrush, e.Bounds);

            e.Graphics.DrawString(txt, e.Font, newColor, e.Bounds, drawFormat);
            e.DrawFocusRectangle();
        }

        // BASIC - addition
        private void MultiSelect4Combo1MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Every item gets the combo's width and a single line of the list's font height.
            e.ItemWidth = _extCombo1.Width;
            e.ItemHeight = Selector.Font.Height;
        }

        private void MultiSelect4Combo1LostFocus(object sender, System.EventArgs e)
        {
            // Forwards the list's focus loss, so subscribers of this control see it as the control
            // losing focus.
            OnLostFocus(EventArgs.Empty);
        }

        // BASIC - modification
        private void MultiSelect4Combo1SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The old prompt is cleared first, so it disappears even when the checks below return
            // early.
            SetStatusText("");
            if (null == Vlist)
                return;
            if (Selector.Text == "")
                return;
            int cind = Selector.SelectedIndex;

            if (cind < 0)
                return;
            string msg = Vlist.Items[cind].VarLabel;
            string txt = Local.TEXT.GetInterface("VARCOMPONENT_COMPONENT", "varprompt");
            // Example: a prompt of "Variable:" and a label of "Age of respondent" produce
            // "Variable: Age of respondent" in the module's status bar.
            string newText = string.Format("{0} {1}", txt, msg);

            SetStatusText(newText);
        }

        private void ExtCombo1MouseEnter(object sender, System.EventArgs e)
        {
            OnMouseEnter(e);
        }

        private void ExtCombo1MouseLeave(object sender, System.EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void VarComponentEnter(object sender, EventArgs e)
        {
            // Shows the host's variables list first, then moves the focus into the combo, so
            // typing goes straight to the text.
            ActivateVariablesTab();
            _extCombo1.Focus();
        }

        private void VarComponentLeave(object sender, EventArgs e)
        {
            SetStatusText(string.Empty);
            OnLostFocus(EventArgs.Empty);
        }

        private void ExtCombo1TextChanged(object sender, EventArgs e)
        {
            // The event is raised before revalidation, so handlers see the new text before the
            // error icon is updated.
            if (null != StringValueChanged)
            {
                StringValueChanged(this, e);
            }

            RevalidateInternalErrors();
        }

        private void ExtCombo1DragEnter(object sender, DragEventArgs e)
        {
            // Copy is allowed only for text data and only while the combo is enabled, which means
            // only while the collection has variables.
            var v = e.Data.GetDataPresent(DataFormats.Text) && EditorEnabled();
            e.Effect = v ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void ExtCombo1DragDrop(object sender, DragEventArgs e)
        {
            var t = e.Data.GetData(DataFormats.Text).ToString();
            if (!AllowMultiVarSelect)
            {
                _extCombo1.Text = t;
            }
            else if ((" " + _extCombo1.Text + " ").Contains(" " + t + " "))
            {
                SystemSounds.Beep.Play();
                return;
            }
            else
            {
                _extCombo1.Text = (_extCombo1.Text + " " + t).Trim();
            }
        }

        /// <summary>
        /// Polls the embedded control for content correctness and displays or clears the warning sign appropriately.
        /// </summary>
        protected virtual void RevalidateInternalErrors()
        {
            // An empty result means the content is valid. A non-empty result both turns on the
            // error icon and serves as the message passed to the text lookup.
            var s = IsContentOK();
            var v = !string.IsNullOrEmpty(s);
            SetErrorCondition(v, s);
        }

        protected virtual string IsContentOK()
        {
            // The base control always reports valid content; derived controls override this to add
            // checks.
            return string.Empty;
        }

        // BASIC - modification
        public void Touch()
        {
            // Lets the host trigger the same variables-list activation that entering the control
            // does.
            ActivateVariablesTab();
        }

        // BASIC - code left in for backwards compatiblity but has no value with new popup infrastructure
        public void SetInputTag(string tag)
        {
            _inputTag = tag;
        }

        private string _varCollectionID = "";


        // BASIC - modification
        private string GetVariableSelection()
        {
            // Builds a new modal picker on every call. Row 0 of the layout fills with the grid,
            // and row 1 is 27 pixels high for the filter box; adding the grid before the box
            // places them in that order.
            var f = new Form();
            f.Owner = ParentForm;
            f.Size = new Size(640, 480);
            f.StartPosition = FormStartPosition.CenterParent;

            TableLayoutPanel p = new TableLayoutPanel();
            p.RowCount = 2;
            p.ColumnCount = 1;
            p.Parent = f;
            p.Dock = DockStyle.Fill;
            p.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            p.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));

            // The filter box must exist before PopulateVarsInGrid runs, because WantVariableInGrid
            // reads its Text.
            _filterTextBox = new TextBox();
            Utils.CueProvider.SetCue(_filterTextBox,
                                     VelnoTro.Local.TEXT.GetInterface("FILELIST_COMPONENT", "SearchFilterPrompt"));

            var g = new System.Windows.Forms.DataGridView();

            SetupVariablesGrid(g);
            PopulateVarsInGrid(g);

            g.Dock = DockStyle.Fill;
            g.MouseDoubleClick += g_MouseDoubleClick;
            g.KeyDown += VariablesGridAKeyDown;
            g.KeyPress += VariablesGridAKeyPress;
            g.SizeChanged += g_SizeChanged;

            p.Controls.Add(g);
            p.Controls.Add(_filterTextBox);
            _filterTextBox.Dock = DockStyle.Fill;

            // Parented to the grid and hidden at first; t_TextChanged shows it when the filter
            // matches nothing.
            _noVarsLabel = new Label();
            _noVarsLabel.Visible = true;
            _noVarsLabel.AutoSize = true;
            _noVarsLabel.Text = VelnoTro.Local.TEXT.GetInterface("FILELIST_COMPONENT", "SearchResultsEmpty");
            _noVarsLabel.Font = new System.Drawing.Font(_noVarsLabel.Font.FontFamily, 16F);
            _noVarsLabel.Parent = g;
            _noVarsLabel.BackColor = Color.Transparent;
            _noVarsLabel.ForeColor = SystemColors.ControlText;
            Utils.UControls.CenterControlInParent(_noVarsLabel);
            _noVarsLabel.Visible = false;

            _filterTextBox.TextChanged += t_TextChanged;
            _filterTextBox.KeyDown += filtertb_KeyDown;
            // KeyPreview lets the form see Return, Escape and Space before the focused child does.
            f.KeyDown += f_KeyDown;
            f.KeyPreview = true;

            // Stored in a field so that the filter and key handlers can reach the grid while the
            // dialog is open.
            _varsGrid = g;

            // The form opens as a tool window; f_Shown switches it to a normal sizable border, and
            // f_FormClosing switches it back.
            f.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            f.Shown += f_Shown;
            f.FormClosing += f_FormClosing;


            var r = f.ShowDialog();
            // Cancel, from Escape or the close button, returns an empty string and makes no
            // change.
            if (r == DialogResult.Cancel)
                return "";

            _varsGrid = null;
            _filterTextBox = null;

            DataGridViewRow row = g.CurrentRow;
            if (row == null)
            {
                return string.Empty;
            }
            // Column 0 holds VarName, so the name, not the label, is returned. A double-click or
            // Return leaves the selected row current.
            return row.Cells[0].Value.ToString();
        }

        private void g_SizeChanged(object sender, EventArgs e)
        {
            // The label is re-centered only while it exists, is visible and has a parent.
            if (_noVarsLabel == null)
                return;
            if (!_noVarsLabel.Visible)
                return;
            if (_noVarsLabel.Parent != null)
                Utils.UControls.CenterControlInParent(_noVarsLabel);
        }

        private void filtertb_KeyDown(object sender, KeyEventArgs e)
        {
            // Up or Down in the filter box moves the focus to the grid, so the arrows can go on to
            // move the row selection.
            if (e.KeyCode == Keys.Up)
            {
                _varsGrid.Focus();
                e.Handled = true;
            }

            if (e.KeyCode == Keys.Down)
            {
                _varsGrid.Focus();
                e.Handled = true;
            }
        }

        private void f_FormClosing(object sender, FormClosingEventArgs e)
        {
            Form f = sender as Form;
            if (f == null)
                return;
            // Reverts to the tool-window border that the form had before f_Shown.
            f.FormBorderStyle = FormBorderStyle.SizableToolWindow;
        }

        private void f_Shown(object sender, EventArgs e)
        {
            Form f = sender as Form;
            if (f == null)
                return;
            // Applied after the form is shown, together with a minimum size of 400 by 300.
            f.FormBorderStyle = FormBorderStyle.Sizable;
            f.MinimumSize = new Size(400, 300);
        }

        /// <summary>
        /// React to changing text in the filter textbox by getting the list of variables in the grid and apply
        /// filtering criteria as needed.
        /// </summary>
        private void t_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the grid from the full list on every keystroke; the colors below report
            // whether the new filter matches anything.
            PopulateVarsInGrid(_varsGrid);
            if (string.IsNullOrEmpty(_filterTextBox.Text))
            {
                // Reset form visual state for no filter.
                _filterTextBox.BackColor = SystemColors.Window;
                _noVarsLabel.Visible = false;
            }
            else
            {
                if (_varsGrid.RowCount > 0)
                {
                    // Update form visual state to indicate that we have matches
                    _filterTextBox.BackColor = Color.LightGreen;
                    _noVarsLabel.Visible = false;
                }
                else
                {
                    // No matches. Update form visual state to indicate that we have no matches.
                    _filterTextBox.BackColor = Color.Salmon;
                    _noVarsLabel.Visible = true;
                    Utils.UControls.CenterControlInParent(_noVarsLabel);
                }
            }
        }

        /// <summary>
        /// Populate the list of variables local to the current active module
        /// into the provided data grid.
        /// </summary>
        /// <param name="g">The data grid to populate.</param>
        private void PopulateVarsInGrid(DataGridView g)
        {
            // Rows are rebuilt from scratch in Vlist order: column 0 gets the name and column 1
            // the label.
            g.Rows.Clear();

            for (int i = 0; i < Vlist.Items.Count; i++)
            {
                // Filtering support. No filter returns all matches.
                if (WantVariableInGrid(Vlist.Items[i]))
                {
                    int ind = g.Rows.Add();
                    g[0, ind].Value = Vlist.Items[i].VarName;
                    g[1, ind].Value = Vlist.Items[i].VarLabel;
                }
            }
        }

        /// <summary>
        /// Returns True if the variable filter applies to the provided variable.
        /// </summary>
        /// <param name="v">The variable in question.</param>
        /// <returns>True if the specified variable should be included in the varlist.</returns>
        private bool WantVariableInGrid(IVariable v)
        {
            // Case-insensitive substring match on the label, when present, or else on the name.
            // Example: the filter "Inc" becomes "inc" and matches the name "income" or the label
            // "Household income".
            var f = _filterTextBox.Text.ToLower();
            if (f == string.Empty)
                return true;

            if (v.VarLabel != null)
                if (v.VarLabel.ToLower().Contains(f))
                    return true;

            return v.VarName.ToLower().Contains(f);
        }

        private void g_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click anywhere on the grid accepts the current row and closes with OK.
            Form f = ((Control)sender).FindForm();
            if (f != null)
            {
                f.DialogResult = DialogResult.OK;
                f.Close();
            }
        }

        private void f_KeyDown(object sender, KeyEventArgs e)
        {
            Form f;
            // Return accepts and Escape cancels, whichever child has the focus.
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                f = (Form)(Control)sender;
                f.DialogResult = DialogResult.OK;
                f.Close();
            }

            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                f = (Form)(Control)sender;
                f.DialogResult = DialogResult.Cancel;
                f.Close();
            }
            // Space maximizes the form only when the grid has the focus; in the filter box it
            // returns before Handled is set, so the space is typed normally.
            if (e.KeyCode == Keys.Space)
            {
                f = (Form)(Control)sender;
                if (f.ActiveControl != _varsGrid)
                    return;
                e.Handled = true;
                f.WindowState = FormWindowState.Maximized;
            }
        }

        private static void SetupVariablesGrid(DataGridView g)
        {
            // Read-only, with full-row selection and no add, delete or row resizing, so the grid
            // is used only to pick a row.
            g.BackgroundColor = SystemColors.Window;

            g.AllowUserToAddRows = false;
            g.AllowUserToDeleteRows = false;
            g.AllowUserToResizeRows = false;
            g.ReadOnly = true;
            g.Font = Configuration.GetVelnotroFont("Variables");

            g.ColumnCount = 2;
            g.RowHeadersVisible = false;
            g.ScrollBars = ScrollBars.Vertical;
            g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            DataGridViewColumn col = g.Columns[0];
            // The name column is widened to at least 160 pixels, and the label column fills the
            // width that remains.
            if (col.Width < 160) col.Width = 160;

            g.Columns[0].MinimumWidth = 60;
            g.Columns[1].MinimumWidth = 60;
            g.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            g.ColumnHeadersDefaultCellStyle.Font = new Font(g.ColumnHeadersDefaultCellStyle.Font, FontStyle.Bold);

            LocalizeVarsGridHeader(g);
        }

        private static void LocalizeVarsGridHeader(DataGridView g)
        {
            string tag = "FILELIST_COMPONENT";
            g.Columns[0].HeaderText = VelnoTro.Local.TEXT.GetInterface(tag, "const_varname");
            g.Columns[1].HeaderText = VelnoTro.Local.TEXT.GetInterface(tag, "const_varlabel");
        }

        private void VariablesGridAKeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing a letter or digit while the grid has the focus starts a new filter with that
            // character, replacing any earlier filter text. Example: pressing 'w' sets the filter
            // to "w", with the caret after it, and the grid is rebuilt through t_TextChanged.
            if (_filterTextBox.Focused)
                return;

            if (!char.IsLetterOrDigit(e.KeyChar))
                return;

            _filterTextBox.Focus();
            _filterTextBox.Text = e.KeyChar.ToString();
            _filterTextBox.SelectionStart = 1;
            _filterTextBox.SelectionLength = 0;

            e.Handled = true;
        }

        private void VariablesGridAKeyDown(object sender, KeyEventArgs e)
        {
            // Raises this control's own KeyDown with the grid's keys, so the control's KeyDown
            // subscribers see them.
            this.OnKeyDown(e);
        }

        /// <summary>
        /// Explicit implementation that exposes the WinForms parent through the interface.
        /// </summary>
        Control IVarSelectingComponent.Parent
        {
            get { return this.Parent; }
        }
    }
}
