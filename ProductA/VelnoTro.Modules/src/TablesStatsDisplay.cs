/*
 * Shows table stats as the text of an attached control, led by the module's display name. The last
 * stats and module name are kept in fields, so setting either one, or attaching a control,
 * repaints from both. Nothing is painted while no control is attached. A double click on the
 * control raises ForgetAllTables.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Core.Tables;
using VelnoTro.Local;


namespace VelnoTro.Modules
{
    public class TablesStatsDisplay : ITablesStatsDisplay
    {
        #region Private Properties

        private Control _displayControl;

        private TableTreeStats _lastStats;
        private String _moduleName;

        #endregion

        #region Public Methods

        public Control DisplayControl
        {
            get { return _displayControl; }
            set
            {
                _displayControl = value;
                // Repainting first lets the control show stats that arrived before it was
                // attached.
                DisplayStats(_lastStats);
                _displayControl.MouseDoubleClick +=
                    GroupBox1MouseDoubleClick;
            }
        }

        public event EventHandler ForgetAllTables;

        #endregion

        #region Event Handlers

        private void GroupBox1MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TryFireForgetAllTables();
        }

        #endregion

        #region Helper methods

        private void TryFireForgetAllTables()
        {
            // Copying to a local keeps the null check and the call on the same handler, even if a
            // subscriber leaves in between.
            var handler = ForgetAllTables;
            if (handler != null) handler(this, new EventArgs());
        }

        #endregion

        #region Public properties

        public String ModuleName
        {
            get { return _moduleName; }
            set
            {
                _moduleName = value;
                RepaintStats();
            }
        }

        public void DisplayStats(TableTreeStats stats)
        {
            // The stats are kept even with no control attached, so the DisplayControl setter can
            // show them later.
            _lastStats = stats;
            RepaintStats();
        }

        #endregion

        #region Reaction methods

        private void RepaintStats()
        {
            if (DisplayControl == null)
            {
                return;
            }

            DisplayControl.Text = CreateCountsMessage(_lastStats, _moduleName);
        }

        private string CreateCountsMessage(TableTreeStats stats, string moduleName)
        {
            // A null module name gives empty text even when stats exist. Null stats instead give
            // the module name followed by five spaces.
            if (moduleName == null)
            {
                return String.Empty; // no module: show nothing
            }
            string moduleDescription = TEXT.ModuleNameByTag(moduleName);

            string longDescription = ((stats != null) ? stats.ToString() : string.Empty);
            string shortDescription = ((stats != null) ? stats.ToShortString() : string.Empty);

            string result = String.Format("{0}     {1}", moduleDescription, longDescription);

            Graphics graphics = DisplayControl.CreateGraphics();
            try
            {
                SizeF longWidth = graphics.MeasureString(result, DisplayControl.Font);
                // For example, with text measuring 290 pixels, a 17-pixel scroll bar and a
                // 300-pixel control, 307 exceeds 300, so the short form is used. The short form is
                // not measured again.
                if (longWidth.Width + SystemInformation.VerticalScrollBarWidth > DisplayControl.Width)
                {
                    result = String.Format("{0}     {1}", moduleDescription, shortDescription);
                }
            }
            finally
            {
                graphics.Dispose();
            }

            return result;
        }

        #endregion
    }
}
