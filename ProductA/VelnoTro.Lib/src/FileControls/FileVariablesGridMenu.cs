/*
 * Adds a context menu to the variables grid, with items to add, drop, show statistics for and
 * tabulate a variable; each item only raises a public event and leaves the work to subscribers.
 * The constructor creates the items, wires their click handlers and two Opening handlers on the
 * inherited popupEncoding menu, then appends the items after a separator. When the menu opens, the
 * item texts are rebuilt around the current variable name, and items are enabled or disabled from
 * the grid's current row and the _dc collection. The click handlers read the variable name from
 * column 0 of the current row of VariablesGridA. A static helper obtains a variable's statistics
 * from StatisticsManager, passing both the user-visible and the shadow-copy file names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DSContainer.Browser;
using DSContainer.Core.Variables;

using VelnoTro.Lib.Data;


namespace VelnoTro.Lib.FileControls
{
    /// <summary>
    /// Class adds a context menu to the base class.
    /// </summary>
    public class FileVariablesGridMenu : FileVariablesGrid
    {
        /// <summary>
        /// Delegate returns the name of the variable of interest.
        /// </summary>
        public delegate void VariableEvent(string varname);

        #region Members for context menu

        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dropToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statisticsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tabulateVariableToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator menuSeparator;

        /// <summary>
        /// The name-carrying events receive GetCurrentVarName's result, which is String.Empty when
        /// the grid has no current cell or row.
        /// </summary>
        public event VariableEvent VariableShowStats;
        public event VariableEvent VariableToBeDeleted;
        /// <summary>
        /// This event carries no variable name, because adding does not depend on the selected row.
        /// </summary>
        public event EventHandler VariableToBeAdded;
        public event VariableEvent VariableTabulate;

        /// <summary>
        /// Basic constructor.
        /// </summary>
        public FileVariablesGridMenu()
            :
            base()
        {
            addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            dropToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            statisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            tabulateVariableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            menuSeparator = new System.Windows.Forms.ToolStripSeparator();
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(230, 30);
            this.addToolStripMenuItem.Text = "Add variable";
            // 
            // dropToolStripMenuItem
            // 
            this.dropToolStripMenuItem.Name = "dropToolStripMenuItem";
            this.dropToolStripMenuItem.Size = new System.Drawing.Size(230, 30);
            this.dropToolStripMenuItem.Text = "Drop variable";
            // 
            // statisticsToolStripMenuItem
            // 
            this.statisticsToolStripMenuItem.Name = "statisticsToolStripMenuItem";
            this.statisticsToolStripMenuItem.Size = new System.Drawing.Size(230, 30);
            this.statisticsToolStripMenuItem.Text = "Variable statistics";
            //
            // tabulateVariableToolStripMenuItem
            //
            this.tabulateVariableToolStripMenuItem.Name = "tabulateVariableToolStripMenuItem";
            this.tabulateVariableToolStripMenuItem.Size = new System.Drawing.Size(230, 30);
            this.tabulateVariableToolStripMenuItem.Text = "Tabulate variable";
            // The tabulate item gets its click handler here; the other three items get theirs
            // after the separator is set up.
            this.tabulateVariableToolStripMenuItem.Click += new System.EventHandler(this.tabulateVariableClick);
            
            // 
            // toolStripMenuItem2
            // 
            this.menuSeparator.Name = "toolStripMenuItem2";
            this.menuSeparator.Size = new System.Drawing.Size(227, 6);

            this.statisticsToolStripMenuItem.Click += new System.EventHandler(this.StatisticsToolStripMenuItemClick);
            this.addToolStripMenuItem.Click += new System.EventHandler(this.AddToolStripMenuItemClick);
            this.dropToolStripMenuItem.Click += new System.EventHandler(this.DropToolStripMenuItemClick);

            // Opening handlers run in the order they are subscribed. ContextMenuOpening first
            // retitles the drop, statistics and tabulate items with the current name, then
            // PopupEncodingOpening sets which items are enabled.
            this.popupEncoding.Opening += new System.ComponentModel.CancelEventHandler(ContextMenuOpening);
            this.popupEncoding.Opening += new System.ComponentModel.CancelEventHandler(PopupEncodingOpening);
            // 
            // popupEncoding
            // 
            this.popupEncoding.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { menuSeparator, addToolStripMenuItem, dropToolStripMenuItem, statisticsToolStripMenuItem, tabulateVariableToolStripMenuItem });
            
        }

        private void DropToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Copying the event to a local before the null check keeps the call valid even if the
            // last subscriber detaches between the check and the call.
            VariableEvent handler = VariableToBeDeleted;
            if (handler != null)
            {
                // Subscribers may receive an empty string here and should treat it as "no
                // variable".
                handler(GetCurrentVarName());
            }
        }

        private void AddToolStripMenuItemClick(object sender, EventArgs e)
        {
            EventHandler handler = VariableToBeAdded;
            if (handler != null)
            {
                // The sender passed is the _dc collection, not this control, so subscribers can
                // reach the data directly.
                handler(this._dc, new EventArgs());
            }
        }

        private void StatisticsToolStripMenuItemClick(object sender, EventArgs e)
        {
            VariableEvent handler = VariableShowStats;
            if (handler == null)
                return;
            
            handler( GetCurrentVarName());
        }

        private void tabulateVariableClick(object sender, EventArgs e)
        {
            VariableEvent handler = VariableTabulate;
            if (handler == null)
                return;

            handler(GetCurrentVarName());
        }

        private void LocalizePopupMenu()
        {
            // Each text is looked up by section "VARIABLES_MENU" and a key. For drop, statistics
            // and tabulate, these texts are overwritten on every opening by ContextMenuOpening, so
            // only the add and encoding texts persist from here.
            this.addToolStripMenuItem.Text = VelnoTro.Local.TEXT.GetInterface("VARIABLES_MENU", "AddVarItem");
            this.dropToolStripMenuItem.Text = VelnoTro.Local.TEXT.GetInterface("VARIABLES_MENU", "DropVarItem");
            this.statisticsToolStripMenuItem.Text = VelnoTro.Local.TEXT.GetInterface("VARIABLES_MENU", "VarStatsItem");
            this.tabulateVariableToolStripMenuItem.Text = VelnoTro.Local.TEXT.GetInterface("VARIABLES_MENU", "VarTabuItem");
            // encodingToolStripMenuItem belongs to the base class and shares the same popup menu.
            this.encodingToolStripMenuItem.Text = VelnoTro.Local.TEXT.GetInterface("VARIABLES_MENU", "SelEncItem");
        }

        /// <summary>
        /// Methods localizes text for output.
        /// </summary>
        public override void Localize()
        {
            // The base class localizes first, so the menu texts set afterwards are not overwritten
            // by it.
            base.Localize();
            LocalizePopupMenu();
        }

        private void PopupEncodingOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //enable / disable based on whether we have a proper variable selected.
            bool validVariable = !(this.VariablesGridA.CurrentRow == null);
            // The drop, statistics and tabulate items need a selected row; with an empty grid or
            // no current row they are disabled.
            dropToolStripMenuItem.Enabled = validVariable;
            statisticsToolStripMenuItem.Enabled = validVariable;
            tabulateVariableToolStripMenuItem.Enabled = validVariable;

            bool canAdd = false;

            // Adding is allowed only when _dc exists and holds at least one entry; a null or empty
            // collection keeps the item disabled.
            if (_dc != null && _dc.Count > 0)
            {
                canAdd = true;
            }

            this.addToolStripMenuItem.Enabled = canAdd;    

         }

        private void ContextMenuOpening(object sender, EventArgs e)
        {
            // The localized labels are used as format strings. For example, if the label has {0}
            // and the current name is "age", {0} becomes "age"; with no current cell it becomes an
            // empty string.
            string valname = GetCurrentVarName();
            string label = VelnoTro.Local.TEXT.GetInterface("VARIABLES_MENU", "DropVarItem");
            dropToolStripMenuItem.Text = String.Format(label, valname);
            label = VelnoTro.Local.TEXT.GetInterface("VARIABLES_MENU", "VarStatsItem");
            statisticsToolStripMenuItem.Text = String.Format(label, valname);
            label = VelnoTro.Local.TEXT.GetInterface("VARIABLES_MENU", "VarTabuItem");
            tabulateVariableToolStripMenuItem.Text = String.Format(label, valname);
        }

        private string GetCurrentVarName()
        {
            // With no current cell there is no row to read, so an empty name is returned instead.
            if (VariablesGridA.CurrentCell == null)
                return String.Empty;

            int row = VariablesGridA.CurrentCell.RowIndex;

            // A negative row index also yields an empty name rather than an indexing error.
            if (row < 0)
                return String.Empty;

            // Column 0 of the grid holds the variable name; the cell value is converted to text.
            string varName = VariablesGridA[0, row].Value.ToString();
            return varName;
        }
        #endregion

        /// <summary>
        /// Method calculates statistics for the input file
        /// by calling relevant function in class 
        /// DSContainer.Browser.StatisticsManager
        /// </summary>
        /// <param name="varName">Name of the variable of interest.</param>
        /// <param name="file">File containing the data.</param>
        /// <returns>Statistics of the variable.</returns>
        public static VarStatInfo CalculateStatistics(string varName, IVelnotroFile file)
        {
            // A null file is rejected before any statistics work starts.
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }
            // Both names are handed to StatisticsManager.GetStatistics together with the variable
            // name, and its result is returned unchanged.
            string realFileName = file.UserVisibleFN;
            string fileToRead = file.ShadowCopyFN;
            VarStatInfo stats =
                                 StatisticsManager.GetStatistics(
                                                                 realFileName,
                                                                 fileToRead,
                                                                 varName,
                                                                 string.Empty,
                                                                 (int[])null);

            return stats;
        }
    }
}
