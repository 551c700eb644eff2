/*
 * Dockable panel filled by a single messages grid, which callers reach through its public field.
 */
using System.Windows.Forms;
using MessagesGrid;
using WeifenLuo.WinFormsUI.Docking;

namespace VelnoTro.Modules
{
    /// <summary>
    /// Docked panel holding the messages grid of a module's run.
    /// </summary>
    internal class DF_UserOutput : DockContent
    {
        public MessagesGridControl MessagesGrid1;

        public DF_UserOutput()
        {
            MessagesGrid1 = new MessagesGridControl();
            MessagesGrid1.Dock = DockStyle.Fill;
            Controls.Add(MessagesGrid1);
            CloseButtonVisible = false;
            // Leaves out the top and floating areas, so the panel cannot float or dock at the top.
            DockAreas = DockAreas.Document | DockAreas.DockBottom | DockAreas.DockLeft | DockAreas.DockRight;
        }
    }
}
