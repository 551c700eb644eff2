/*
 * Exposes a status-strip label and progress bar for showing progress.
 */
using System.Windows.Forms;

namespace VelnoTro.Core.Interfaces
{
	public interface IProgressDisplay
	{
		ToolStripStatusLabel StatusLabel { get; }
		ToolStripProgressBar ProgressBar { get; }
	}
}
