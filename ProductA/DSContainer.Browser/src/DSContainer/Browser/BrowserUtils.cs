using System;
using System.Reflection;
using System.Windows.Forms;
using VelnoTro;
using VelnoTro.Config;
using VelnoTro.Core;
using System.Drawing;

namespace DSContainer.Browser {
    /// <summary>
    /// A collection of reusabe utility functions used throughout the application.
    /// </summary>
    public class BrowserUtils {
        internal delegate string GetLabelDelegate(string key);

        public const string ELLIPSIS = "...";

        public static int GetMaxSpringInTitleLength(Form form, string format, params string[] titleParts) {
            // About four caption-button widths are kept free for the window's control buttons.
            int maxTitleWidth = form.Width - SystemInformation.CaptionButtonSize.Width * 4;
            int totalMaxCharsInTitle = CalculateMaxCharsInTitle(SystemFonts.CaptionFont, maxTitleWidth, format, titleParts.Length);

            foreach(string title in titleParts) {
                totalMaxCharsInTitle -= title.Length;
            }
            totalMaxCharsInTitle -= format.Length;

            /* 
             * each format part is replaced by a dataset title part (about 3 chars) and
             * three characters are left over to take into account that charsize of the string
             * is only approximate. Would be better to measure the final string.
             */
            totalMaxCharsInTitle += 3 * titleParts.Length;

            return totalMaxCharsInTitle;
        }

        private static int CalculateMaxCharsInTitle(Font font, int titleWidth, string format, int numberOfFormatPlaces) {
            double fontWidth = TextRenderer.MeasureText(format, font).Width;
            double averageCharWidth = fontWidth / format.Length;
            // This is an empirical width per character, averaging the measured character width
            // with the font size and scaling by 2.4. The result is rounded to the nearest whole
            // number.
            int maxChars = Convert.ToInt32(titleWidth / ((averageCharWidth + font.Size) / 2.4));

            return maxChars;
        }

        /// <summary>
        /// Shorten the label to maximum of maxLength characters.
        /// </summary>
        /// <param name="label">String to shorten.</param>
        /// <param name="maxLength">Maximum number of characters to display.</param>
        /// <returns>The given string of maximum maxLength length.</returns>
        public static string TruncateLabel(string label, int maxLength) {
            // Limits of zero or less give an empty string. Limits up to the ellipsis length give
            // only "..." even when the label would fit.
            if(maxLength <= 0) {
                return string.Empty;
            } else if(maxLength <= ELLIPSIS.Length) {
                return ELLIPSIS;
            }

            if(label.Length <= maxLength) {
                return label;
            }

            return label.Substring(0, maxLength - ELLIPSIS.Length) + ELLIPSIS;
        }

        public static string TruncatePath(string label, int maxLength) {
            if(maxLength <= 0) {
                return string.Empty;
            } else if(maxLength <= ELLIPSIS.Length) {
                return ELLIPSIS;
            }

            if(label.Length <= maxLength) {
                return label;
            }

            // Odd remainders go to the start. Example: maxLength 10 leaves 7 characters, so 4 are
            // kept at the start and 3 at the end.
            int numberOfCharactersAtEndOfLabel = (maxLength - ELLIPSIS.Length) / 2;
            int numberOfCharactersAtStartOfLabel = maxLength - ELLIPSIS.Length - numberOfCharactersAtEndOfLabel;

            return label.Substring(0, numberOfCharactersAtStartOfLabel) + ELLIPSIS + label.Substring(label.Length - numberOfCharactersAtEndOfLabel);
        }

        internal static void DrawRowIndex(DataGridView grid, int cellPadding, DataGridViewCellPaintingEventArgs e) {
            bool rowSelected = grid.Rows[e.RowIndex].Selected;

            Color foreColor = rowSelected ? 
                e.CellStyle.SelectionForeColor : 
                e.CellStyle.ForeColor;

            e.PaintBackground(e.ClipBounds, rowSelected);

            // Row numbers are shown starting from 1.
            string rowIndex = (e.RowIndex + 1).ToString();
            Size indexSize = TextRenderer.MeasureText(rowIndex, grid.Font);

            //calculate horrizontal position
            int rowHeaderCellX = e.CellBounds.X;
            // The number is aligned to the inner edge, which is the left edge in right-to-left
            // layouts and the right edge otherwise.
            if(grid.RightToLeft == RightToLeft.Yes) {
                rowHeaderCellX += cellPadding;
            } else {
                rowHeaderCellX += e.CellBounds.Width - (indexSize.Width + cellPadding);
            }

            //calculate vertical position
            int emptyBox = e.CellBounds.Height - indexSize.Height;
            int halfBox = Convert.ToInt32(Math.Truncate(emptyBox / 2.0));
            //this eliminates the center offset after that the line of numbers will turn to offscreen values
            if(emptyBox > 0 && emptyBox < 4) {
                halfBox++;
            }
            int rowHeaderCellY = (e.CellBounds.Top + halfBox);

            TextRenderer.DrawText(e.Graphics, rowIndex, grid.Font, new Point(rowHeaderCellX, rowHeaderCellY), foreColor);
            // Marks the cell as painted, so the grid does not draw its default content over the
            // number.
            e.Handled = true;
        }

        #region Input switcher stuf

        internal static void DisplaySwitcher(ToolStripItem switcher, bool filterIsOn, string formatKey) {
            string labelOnValue = GetSwitcherLabel("OnValue");
            string labelOffValue = GetSwitcherLabel("OffValue");

            switcher.Text = string.Format(GetSwitcherLabel(formatKey), filterIsOn ? labelOnValue : labelOffValue);
            switcher.Font = new Font(switcher.Font, filterIsOn ? FontStyle.Bold : FontStyle.Regular);                        
        }
        
        private static string GetSwitcherLabel(string key) {
            // Localised texts store line breaks as the two characters backslash and n. These are
            // turned into real newlines here.
            return VelnoTro.Local.TEXT.GetValue("Interface", "Switchers", key).Replace("\\n", "\n");
        }

        #endregion

        /// <summary>
        /// Enables or disables DataGridView's buffering. 
        /// Results in a much faster display and data entry refresh.
        /// Do not call on remote connections (performance actually degrades).
        /// </summary>
        /// <param name="grid">The grid to affect.</param>
        public static void EnableDoubleBuffered(DataGridView grid) {
            //using Terminal Services to perform grid refresh can make performance worse
            if(SystemInformation.TerminalServerSession) {
                return;
            }
            Type type = grid.GetType();
            // DoubleBuffered is a protected property of Control, so it can only be reached through
            // reflection.
            PropertyInfo property = type.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            property.SetValue(grid, true, null);
        }

        /// <summary>
        /// Force GC to do its job to reduce the memory footprint of the program.
        /// </summary>
        public static void ForceMemoryCleanup() {
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            // The second collection frees objects whose finalizers ran after the first one.
            GC.WaitForPendingFinalizers();
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);

        }

        public static void SetProgressValue(ToolStripProgressBar progress, int percentCompleted) {
            if(percentCompleted < progress.Maximum) {
                // Setting a higher value and then stepping back makes the Windows progress bar
                // draw the bar at once instead of animating it up slowly.
                progress.Value = percentCompleted + 1;
                progress.Value--;
            } else {
                // At or above the maximum there is no higher value to step back from. The maximum
                // is raised by one for a moment so the same trick can still be used.
                progress.Maximum += 1;
                progress.Value = progress.Maximum;
                progress.Value--;
                progress.Maximum -= 1;
            }
        }
    }
}
