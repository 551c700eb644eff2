/*
 * Shows one window per variable with its statistics (counts, minimum, maximum, mean, standard
 * deviation, type, format) and, when present, a virtual-mode grid of value labels. A static
 * registry, keyed first by file name and then by variable name, tracks the open windows.
 * ShowStatistics either reuses a registered window, with TryActivateExistingWindow creating the
 * file's inner dictionary when the file is new, or builds, registers and shows a new one.
 * FormClosed removes the entry and drops the file key once it is empty, and static helpers walk
 * the registry to refresh, close, relocalize or re-orient every open window. The constructor's
 * call order matters: StatInfo must be set before LocalizeControls reads VarType, and
 * SetStatsColumnWidth must run before PopulateValueLabels sizes the form from the first column.
 */
using VelnoTro;
using VelnoTro.Local;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DSContainer.Core.Variables;
using DSContainer.Formats;

namespace DSContainer.Browser
{
    public partial class VariableStatistics : VarStatsWindowBase 
    {
        /// <summary>
        /// Pixels added to measured text widths when sizing the statistics columns, so text does
        /// not touch the column edge.
        /// </summary>
        private const int LABEL_PADDING = 8;

        /// <summary>
        /// Upper bound in pixels for the label part of the value-label column, however wide the
        /// longest label measures.
        /// </summary>
        private const int MAX_LABEL_NAME_PART_WIDTH = 400;
        /// <summary>
        /// Column indices in the order the designer adds them to the grid: Value first, then Label.
        /// </summary>
        private const int VALUE_COL = 0;
        private const int LABEL_COL = 1;
        /// <summary>
        /// File name under which this window is registered; FormClosed uses it to find and remove
        /// its own entry.
        /// </summary>
        private readonly string VisibleFileName;
        /// <summary>
        /// Outer key is the file name, inner key the variable name; it is created lazily by
        /// OpenedWindows and shared by all windows.
        /// </summary>
        private static Dictionary<string, Dictionary<string, VariableStatistics>> _openedWindows;

        /// <summary>
        /// Value-label codes in the dictionary's enumeration order; grid row i shows code
        /// _indexKeys[i], and the array is empty when there are no labels.
        /// </summary>
        private int[] _indexKeys;

        #region "Properties"

        private DSContainer.Core.Variables.VarStatInfo StatInfo { get; set; }

        private static Dictionary<string, Dictionary<string, VariableStatistics>> OpenedWindows
        {
            get
            {
                if (null == _openedWindows)
                {
                    _openedWindows = new Dictionary<string, Dictionary<string, VariableStatistics>>();
                }
                return _openedWindows;
            }
        }

        /// <summary>
        /// Each call builds a new dictionary and new key lists, so callers get a snapshot that
        /// later opens and closes do not change.
        /// </summary>
        public static Dictionary<string, List<string>> OpenedFileVars
        {
            get
            {
                Dictionary<string, List<string>> openedFileVars = new Dictionary<string,List<string>>();
                foreach (KeyValuePair<string,Dictionary<string,VariableStatistics>> kvp in OpenedWindows)
                {
                    openedFileVars[kvp.Key] = new List<string>(kvp.Value.Keys);
                }
                return openedFileVars;
            }
        }

        #endregion

        #region Create and show window

    

        /// <summary>
        /// An existing window for the same file and variable is activated and refreshed with the
        /// new stats and filter, while parent, position and orientation are left as they were. The
        /// indexer below relies on TryActivateExistingWindow having created the file's inner
        /// dictionary, so that call must come first.
        /// </summary>
        public static void ShowStatistics(Form parent, string originalFileName, VarStatInfo statInfo, string filter)
        {
            // create window
            VariableStatistics newStatistics = TryActivateExistingWindow(originalFileName, statInfo.VarName);
            if (null != newStatistics)
            {
                newStatistics.UpdateStats(statInfo, filter);
                return;
            }
            newStatistics = new VariableStatistics(originalFileName, statInfo, filter);
            newStatistics.RightToLeft = parent.RightToLeft;
            // Only RightToLeft.Yes on the parent mirrors the layout; No and Inherit both leave
            // RightToLeftLayout false.
            newStatistics.RightToLeftLayout = parent.RightToLeft == RightToLeft.Yes;
            newStatistics.Owner = parent;
            newStatistics.PositionWindow(parent);
            newStatistics.HelpRequested += new HelpEventHandler(VariableStatistics_HelpRequested);
            
            // display window
            WindowList.Add(newStatistics);
            OpenedWindows[originalFileName][statInfo.VarName] = newStatistics; 
            newStatistics.Show();
        }
        
		/// <summary>
		/// Gives the base class the status-strip label that it needs.
		/// </summary>
		protected override ToolStripItem FilterLabel
		{
			get { return filterLabel; }
		}
        /// <summary>
        /// Returns the registered window after DisplayWindow, or null. As a side effect, an unknown
        /// file gets an empty inner dictionary, so the caller can index OpenedWindows by that file
        /// name afterwards.
        /// </summary>
        private static VariableStatistics TryActivateExistingWindow(string fileName, string varName)
        {
            Dictionary<string, VariableStatistics> varNames;
            VariableStatistics statistics;
            if (OpenedWindows.TryGetValue(fileName, out varNames))
            {
                if (varNames.TryGetValue(varName, out statistics))
                {
                    DisplayWindow(statistics);
                    return statistics;
                }
            }
            else
            {
                varNames = new Dictionary<string,VariableStatistics>();
                OpenedWindows[fileName] = varNames;
            }
            return null;
        }

        /// <summary>
        /// Does nothing for an unknown file or variable; the registry entry is removed later by
        /// FormClosed, not here.
        /// </summary>
        public static void CloseVarWindow(string fileName, string varName)
        {
            Dictionary<string, VariableStatistics> varNames;
            VariableStatistics statistics;
            if (OpenedWindows.TryGetValue(fileName, out varNames))
            {
                if (varNames.TryGetValue(varName, out statistics))
                {
                    statistics.Close();
                }
            }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Fields are set before LocalizeControls and the populate steps because those read
        /// StatInfo and Filter. InitFields runs before SetStatsColumnWidth so that the real type,
        /// format and label texts are measured.
        /// </summary>
        public VariableStatistics(string fileName, VarStatInfo statInfo, string filter)
            : base(statInfo.VarName)
        {
            InitializeComponent();

            StatInfo = statInfo;
            Filter = filter;
            VisibleFileName = fileName;
            LocalizeControls();
            PopulateStats();
            InitFields();
            SetStatsColumnWidth();
            PopulateValueLabels();
            SetTitle();
        }
		#endregion

        /// <summary>
        /// Left parameter column = StandardDeviation text width + 4 + 8. The outer first column
        /// adds the widest value text (+8), capped at the left width, plus 16. Example: text 110
        /// gives left 122; widest value 300 gives right 308; min(122, 308) = 122; outer width 122 +
        /// 122 + 16 = 260.
        /// </summary>
        private void SetStatsColumnWidth()
        {
            // Stat column width based on the longest
            // label + the biggest indent
            string biggestText = GetLabel("StandardDeviation");
 
            int labelW, indent, leftColumWidth;
            // Text is measured with the grid's font, not the label's own font.
            labelW = TextRenderer.MeasureText(biggestText, 
                gridValueLabels.Font).Width;

            indent = 4;
            leftColumWidth = labelW + indent + LABEL_PADDING;
            layoutPanelParameters.ColumnStyles[0].SizeType = SizeType.Absolute;
            layoutPanelParameters.ColumnStyles[0].Width = leftColumWidth;
            // Stat value column width is limited
            // by the width of the column,
            // where statistics labels are displayed.

            Label[] labels = { lblTypeValue, lblFormatValue, 
                varLabelValue };

            int rightColumWidth = 0;
            int labelWidth;
            foreach (Label label in labels)
            {
                labelWidth = TextRenderer.MeasureText(label.Text, 
                    label.Font).Width;

                if (labelWidth > rightColumWidth)
                {
                    rightColumWidth = labelWidth;
                }
            }

            rightColumWidth += LABEL_PADDING;

            labelW = Math.Min(leftColumWidth, rightColumWidth);

            layoutPanelVariableStatistics.ColumnStyles[0].SizeType = SizeType.Absolute;
            // The value labels are AutoEllipsis or docked to fill, so longer text is cut to this
            // width.
            layoutPanelVariableStatistics.ColumnStyles[0].Width = leftColumWidth + labelW + 16;
        }

        /// <summary>
        /// Reads StatInfo.VarType, so StatInfo must be assigned first. String variables get the
        /// length captions for minimum and maximum.
        /// </summary>
        protected override void LocalizeControls()
        {
            lblVarLabelLabel.Text = GetLabel("VarLabel");
            lblTypeLabel.Text = GetLabel("Type");
            lblFormatLabel.Text = GetLabel("Format");

            // Parameters
            lblUniquesLabel.Text = GetLabel("Uniques");
            lblMissingsLabel.Text = GetLabel("Missings");
            lblNonMissingsLabel.Text = GetLabel("NonMissings");
            lblMinLabel.Text = GetLabel(
                VariableType.String == StatInfo.VarType 
                ? "MinLength" 
                : "Min");
            lblMaxLabel.Text = GetLabel(
                VariableType.String == StatInfo.VarType 
                ? "MaxLength" 
                : "Max");
            lblMeanLabel.Text = GetLabel("Mean");
            lblStandardDeviationLabel.Text = GetLabel("StandardDeviation");
            
            // "Value Labels
            gbValueLabels.Text = GetLabel("ValueLabels");
            lblValueLabelsNameLabel.Text = GetLabel("ValueLabelsName");
            gridValueLabels.Columns[VALUE_COL].HeaderText = GetLabel("Value");
            gridValueLabels.Columns[LABEL_COL].HeaderText = GetLabel("Label");
            // Assigns the current value again so the base property setter runs after the texts
            // have changed.
            Filter = Filter;
        }

        #region Other methods related with Open Statistics

        /// <summary>
        /// When a container is opened other container,
        /// statistics windows related with this container become closed.
        /// </summary>
        /// <param name="fileName">A name of a file to be closed.</param>
        public static void CloseContainerWindows(string fileName)
        {
            // Windows are copied to a list first because each Close raises FormClosed, which
            // removes entries from varNames; changing a dictionary while enumerating it throws
            // InvalidOperationException.
            Dictionary<string, VariableStatistics> varNames; 
            if (OpenedWindows.TryGetValue(fileName, out varNames))
            {
                List<VariableStatistics> windows = new List<VariableStatistics>();
                foreach(VariableStatistics window in varNames.Values)
                {
                    windows.Add(window);
                }
                foreach (VariableStatistics window in windows)
                {
                    window.Close();
                }
            }
        }

        /// <summary>
        /// Returns the registry's live key collection, not a copy, so it shrinks as windows close;
        /// returns null when no window is open for the file.
        /// </summary>
        public static ICollection<string> GetOpenedVars(string originalFileName)
        {
            Dictionary<string, VariableStatistics> varNames;
            if (OpenedWindows.TryGetValue(originalFileName, out varNames))
            {
                return varNames.Keys;
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Refreshes every open window of the file; varStats must hold a key for each open
        /// variable, or the indexer throws KeyNotFoundException.
        /// </summary>
        internal static void UpdateContainerStatistics(string originalFileName, string filter
            , Dictionary<string, VarStatInfo> varStats)
        {
            Dictionary<string, VariableStatistics> varNames;
            if (OpenedWindows.TryGetValue(originalFileName, out varNames))
            {
                foreach (KeyValuePair<string, VariableStatistics> kvp in varNames)
                {
                    kvp.Value.UpdateStats(varStats[kvp.Key], filter);
                }
            }
        }


        /// <summary>
        /// Updates statistics parameters and filter when, for example
        /// variable change property and it becomes missing.
        /// </summary>
        /// <param name="filter"></param>
        private void UpdateStats(VarStatInfo info, string filter)
        {
            // Refreshes the label, statistics, value labels and title only; the type and format
            // texts and the statistics column widths stay as computed in the constructor.
            Filter = filter;
            StatInfo = info;
            varLabelValue.Text = StatInfo.VarLabel;
            PopulateStats();
            PopulateValueLabels();
            SetTitle();
        }

        #region Initialize controls methods
        /// <summary>
        /// The localized type text is used as a format string, with StatInfo.Max filling any {0}
        /// placeholder.
        /// </summary>
        private void InitFields()
        {
            gbParameters.Text = VarName;
            // variable information
            varLabelValue.Text = StatInfo.VarLabel;
            string type = GetLabel(VariableTypeHelper.VarTypeNameMap[StatInfo.VarType].Name);
            lblTypeValue.Text = string.Format(type, StatInfo.Max);
            lblFormatValue.Text = StatInfo.Format;
        }

        /// <summary>
        /// Counts use "N0" grouping, so 1234567 shows as "1,234,567" under an en-US culture. Min,
        /// max, mean and deviation all use the fixed %9.0g format, which is parsed again on each
        /// call.
        /// </summary>
        private void PopulateStats()
        {
            lblMissingsValue.Text =  StatInfo.NumberOfMissings.ToString("N0");
            lblNonMissingsValue.Text = StatInfo.NumberOfNonMissings.ToString("N0");
            lblUniqsValue.Text = StatInfo.NumberOfUniques.ToString("N0");
            // stata formats should be parsed here.
            FormatInfo minFmt = FormatTranslator.ParseStataFormat("%9.0g");
            lblMinValue.Text = minFmt.Format(StatInfo.Min);
            lblMaxValue.Text = minFmt.Format(StatInfo.Max);
            // String variables have no mean or deviation, so both values are blanked and their
            // captions disabled.
            if (VariableType.String == StatInfo.VarType)
            {
                lblMeanValue.Text = "";
                lblMeanLabel.Enabled = false;
                // We can not find standard deviation
                // for string variable. 
                lblStandardDeviationValue.Text = "";
                lblStandardDeviationLabel.Enabled = false;
            }
            else
            {
                lblMeanValue.Text = minFmt.Format(StatInfo.Mean);
                lblStandardDeviationValue.Text = minFmt.Format(StatInfo.StandardDeviation);
            }
        }

        #endregion

        #region Value Labels

        /// <summary>
        /// Without value labels, the form shrinks to the parameters column and the grid is emptied.
        /// Otherwise the second column is restored, the grid rows and keys are set, and both the
        /// column and the client width are sized from the measured codes and labels.
        /// </summary>
        private void PopulateValueLabels()
        {
            // when value labels do not exist, no need to show them
            if (null == StatInfo.ValueLabels)
            {
                // width of the parameters group box
                Size pSize = this.ClientSize;
                // The column-0 width set by SetStatsColumnWidth becomes the whole client width.
                pSize.Width = Convert.ToInt32(layoutPanelVariableStatistics.ColumnStyles[0].Width);
                this.ClientSize = pSize;
                layoutPanelVariableStatistics.ColumnCount = 1;
                lblValueLabelsNameValue.Text = "";
                gridValueLabels.Rows.Clear();
                _indexKeys = new int[0];
                return;
            }
            
            // ColumnStyles still holds both styles after a collapse, so using its count restores
            // the value-label column.
            layoutPanelVariableStatistics.ColumnCount = layoutPanelVariableStatistics.ColumnStyles.Count;
            lblValueLabelsNameValue.Text = StatInfo.ValueLabelsName;

            // value label table
            gridValueLabels.RowCount = StatInfo.ValueLabels.Count;
            int i = 0;
            // Keys are copied once so CellValueNeeded can turn a row index into a code without
            // enumerating the dictionary.
            _indexKeys = new int[StatInfo.ValueLabels.Count];
            
            foreach (KeyValuePair<int, string> kvp in StatInfo.ValueLabels)
            {
                _indexKeys[i] = kvp.Key;
                i++;
            }
            // A refreshed set with the same row count is drawn again from the new keys.
            gridValueLabels.Invalidate();

            // the difference between the width of the client width
            // and the parameters column width should be the width of
            // the labels column.

            // labels column width should be in the range
            // minimal value labels column width
            // to maximal value labels column width
            // minimal value label column width is the width of the header
            // 6 (Value) + 16 (indent)
            int valueColW = TextRenderer.MeasureText(gridValueLabels.Columns[VALUE_COL].HeaderText,
                gridValueLabels.Font).Width + 16;

            // 5 (Label) + 16 (indent)
            int labelPartW = TextRenderer.MeasureText(gridValueLabels.Columns[LABEL_COL].HeaderText,
                gridValueLabels.Font).Width + 16;

            // Widths come back at least as wide as the header texts; only the label part is then
            // capped.
            CalculateColumnWidths(ref valueColW, ref labelPartW);
            if (labelPartW > MAX_LABEL_NAME_PART_WIDTH)
            {
                labelPartW = MAX_LABEL_NAME_PART_WIDTH;
            }
            
            // Width = value part + label part + 16, plus the system scrollbar width when the grid
            // shows scrollbars. Example: 60 + 200 + 16 = 276 with no scrollbars.
            layoutPanelVariableStatistics.ColumnStyles[1].Width = Convert.ToInt32(valueColW + labelPartW + 16
                + (ScrollBars.None == gridValueLabels.ScrollBars 
                ? 0 : SystemInformation.VerticalScrollBarWidth));
            Size cSize = this.ClientSize;
            // The client width is the sum of both outer columns, so the form fits the two group
            // boxes exactly.
            cSize.Width = Convert.ToInt32(layoutPanelVariableStatistics.ColumnStyles[0].Width
                 + layoutPanelVariableStatistics.ColumnStyles[1].Width);
            this.ClientSize = cSize;
            gridValueLabels.Columns[VALUE_COL].Width = valueColW;
        }

        /// <summary>
        /// Find maximum size of the value label's parts
        /// (value or label part) and store bigger one in column width
        /// variable.
        /// </summary>
        /// <param name="valuePartWidth">Default value part width</param>
        /// <param name="labelNamePartWidth">Default label part width.</param>
        private void CalculateColumnWidths(ref int valuePartWidth, ref int labelNamePartWidth)
        {
            // get longest label text, biggest code (absolute value)
            int maxCode = 0;
            // The value part is measured as "-" followed by as many zeros as FormatInfo.DigitCount
            // reports for the largest absolute code, so negative codes of that length fit.
            // Math.Abs throws OverflowException for int.MinValue.
            int valueCodeW = 0;
            int labelPartW = 0;
            int absCode, labelW;
            string digits;
            
            foreach(KeyValuePair<int,string> kvp in StatInfo.ValueLabels)
            {
                absCode = Math.Abs(kvp.Key); 

                if (absCode > maxCode)
                {
                    maxCode = absCode;
                }
                labelW = TextRenderer.MeasureText(kvp.Value,
                gridValueLabels.Font).Width;
                if (labelW > labelPartW)
                {
                    labelPartW = labelW;
                }
            }

            {
                // The zeros stand in for digits of that count. The minus sign is always included,
                // even when every code is positive.
                digits = "-" + "".PadRight(FormatInfo.DigitCount(maxCode), '0');
                valueCodeW = TextRenderer.MeasureText(digits, gridValueLabels.Font).Width;
                // Horizontal padding is 4 + 4 in the grid's default style; doubling it adds 16
                // pixels to each part.
                valueCodeW += gridValueLabels.DefaultCellStyle.Padding.Horizontal * 2;
                labelPartW += gridValueLabels.DefaultCellStyle.Padding.Horizontal * 2;
                valuePartWidth = Math.Max(valuePartWidth, valueCodeW);
                labelNamePartWidth = Math.Max(labelNamePartWidth, labelPartW);
            }
        }

        /// <summary>
        /// Populates value labels grid table,
        /// implementing the dinamic loading - cell value needed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridValueLabels_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // In virtual mode the grid asks for each cell as it is drawn. The row index goes
            // through _indexKeys, so its length must equal RowCount. The value column shows the
            // code itself and the label column looks it up.
            int valueLabelCode = _indexKeys[e.RowIndex];
            e.Value = (VALUE_COL == e.ColumnIndex)
                ? valueLabelCode.ToString()
                : StatInfo.ValueLabels[valueLabelCode];
        }

        #endregion

        #region Window events
        /// <summary>
        /// Closes the window when Escape is pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VariableStatistics_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Escape == e.KeyCode)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Unlists the window, brings forward the last remaining entry in WindowList, then removes
        /// this variable's registry entry, and the file key too once no variable remains. This
        /// assumes ShowStatistics registered the window.
        /// </summary>
        private void VariableStatistics_FormClosed(object sender, FormClosedEventArgs e)
        {
            WindowList.Remove(this);
            if (WindowList.Count > 0)
            {
                DisplayWindow(WindowList[WindowList.Count - 1]);
            }
            Dictionary<string, VariableStatistics> varNames = OpenedWindows[VisibleFileName];
            varNames.Remove(VarName);
            if (0 == varNames.Count)
            {
                OpenedWindows.Remove(VisibleFileName);
            }
        }
        #endregion

        #region Title

        /// <summary>
        /// The room left for the variable name in the title depends on the window width, so the
        /// title is rebuilt on each resize.
        /// </summary>
        private void VariableStatistics_Resize(object sender, EventArgs e)
        {
            SetTitle();
        }

        private void SetTitle()
        {
            string formatStr = GetLabel("TitleFormat");
            // The variable name is truncated to the length BrowserUtils computes for this window
            // and format, then inserted into the localized title format.
            int titleLength = BrowserUtils.GetMaxSpringInTitleLength(this,
                formatStr);
            this.Text = string.Format(formatStr, 
                BrowserUtils.TruncateLabel(VarName,titleLength));
        }

        #endregion

        #region Change righttoleft/localization

        /// <summary>
        /// Called from main window, when language is changed.
        /// </summary>
        public static void ChangeRightToLeft(RightToLeft rightToLeft)
        {
            // Uses the same rule as ShowStatistics: only RightToLeft.Yes turns on mirrored layout.
            foreach (Dictionary<string, VariableStatistics> varNames in
                OpenedWindows.Values)
            {
                foreach (VariableStatistics window in varNames.Values)
                {
                    window.RightToLeft = rightToLeft;
                    window.RightToLeftLayout = RightToLeft.Yes == rightToLeft;
                }
            }
        }

        /// <summary>
        /// Order matters: new texts first, then column widths measured from the new
        /// StandardDeviation caption, then value-label sizing from the new header texts. The title
        /// and type text are not refreshed here.
        /// </summary>
        public static void ChangeLocalization()
        {
            foreach (Dictionary<string, VariableStatistics> varNames in
                OpenedWindows.Values)
            {
                foreach (VariableStatistics window in varNames.Values)
                {
                    window.LocalizeControls();
                    window.SetStatsColumnWidth();
                    window.PopulateValueLabels();
                }
            }
        }

        #endregion

        private static string GetLabel(string key) 
        {
            // Texts come from the "Interface"/"VariableStatistics" section; literal backslash-n
            // pairs in stored texts become real line breaks.
            return TEXT.GetValue("Interface", "VariableStatistics", key).Replace("\\n","\n");
        }

        #region Help

        private static void VariableStatistics_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Every window opens the same help topic; the sender and event arguments are not used.
            VelnoTro.Config.HelpHelper.ShowHelpFile(null, "720");
        }

        #endregion
    }
}
