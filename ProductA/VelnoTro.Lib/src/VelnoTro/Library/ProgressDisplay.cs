/*
 * Holds either a status label and progress bar passed in, or, through the parameterless
 * constructor, the main form's ProgDisplay in pd.
 */
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.Library
{
    public class ProgressDisplay : IProgressDisplay
    {
        public ToolStripStatusLabel StatusLabel { get; private set; }

        public ToolStripProgressBar ProgressBar { get; private set; }

        public IProgressDisplay pd { get; private set; }

        public ProgressDisplay(ToolStripStatusLabel l, ToolStripProgressBar b)
        {
            StatusLabel = l;
            ProgressBar = b;
        }

        public ProgressDisplay()
        {
            var theMainForm = VelnoTro.Config.Configuration.MainFormReference;
            // Without a main form, pd stays null, as do StatusLabel and ProgressBar.
            if (null == theMainForm)
                return;

            pd = theMainForm.ProgDisplay;
        }
    }
}
