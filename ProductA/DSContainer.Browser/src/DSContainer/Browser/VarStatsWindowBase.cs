/*
 * Base form for variable-statistics windows. One static list of forms is shared by every subclass.
 * It cascades each new window one caption height plus border down and right from the last listed
 * window, and falls back to centring on the parent when that spot would leave the screen's working
 * area. This class only reads the list; callers add and remove forms. Subclasses supply the filter
 * label and localization by overriding. DisplayWindow restores a minimized form or otherwise
 * brings it to the front.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DSContainer.Browser
{
    public class VarStatsWindowBase : Form
    {
        protected const int CELL_PADDING = 4;
        protected readonly string VarName;
        static List<Form> _windowList;
        private string _filter;

        protected static List<System.Windows.Forms.Form> WindowList
        {
            get
            {
                return _windowList ?? (_windowList = new List<Form>());
            }
        }

        protected string Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                _filter = value;
                // FilterLabel returns null unless overridden, so setting Filter needs a subclass
                // that returns a real tool strip item.
                FilterLabel.ToolTipText = _filter;
                BrowserUtils.DisplaySwitcher(FilterLabel, !string.IsNullOrEmpty(_filter), "FilterFormat");
            }
        }

        protected VarStatsWindowBase()
        { }

        protected VarStatsWindowBase(string varName)
        {
            VarName = varName;
        }

        protected virtual void LocalizeControls()
        {
        }

        protected virtual ToolStripItem FilterLabel
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// True when any edge crosses the working area. Example: area X=0, width 1920, newLeft 1500
        /// and form width 500 gives 2000 &gt; 1920, so the position is rejected.
        /// </summary>
        protected static bool IsOutsideWorkingArea(Form form, int newLeft, int newTop, Form parent)
        {
            Rectangle workingArea = Screen.GetWorkingArea(parent);

            return ((newLeft + form.Width > workingArea.Width + workingArea.X) ||
                     (newLeft - workingArea.X < 0) ||
                     (newTop + form.Height > workingArea.Height + workingArea.Y) ||
                     (newTop - workingArea.Y < 0));
        }

        internal void PositionWindow(Form parent)
        {
            if (WindowList.Count > 0)
            {
                Form window = WindowList[WindowList.Count - 1];

                // RestoreBounds gives the normal bounds even when the last window is minimized or
                // maximized, so the cascade offset stays stable.
                int newTop = window.RestoreBounds.Top + SystemInformation.CaptionHeight + SystemInformation.BorderSize.Height;
                int newLeft = window.RestoreBounds.Left + SystemInformation.CaptionHeight + SystemInformation.BorderSize.Width;

                if (!IsOutsideWorkingArea(this, newLeft, newTop, parent))
                {
                    Top = newTop;
                    Left = newLeft;
                    return;
                }
            }
            CenterToParent();
        }

        protected static void DisplayWindow(Form form)
        {
            // A minimized form is only restored; BringToFront is used just for forms already
            // visible.
            if (FormWindowState.Minimized == form.WindowState)
            {
                form.WindowState = FormWindowState.Normal;
            }
            else
            {
                form.BringToFront();
            }   
        }
    }
}
