/*
 * An input container whose holder is a plain Panel that fills the container with no margin or
 * padding, created and configured when the base class asks for its holder.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VelnoTro.Controls
{
    public abstract class TrivialInputContainer : InputContainer
    {
        private Panel _panel;

        protected override void InitializeHolder()
        {
            _panel = new Panel();
            Holder = _panel;
            ConfigureHolder();
        }

        private void ConfigureHolder()
        {
            _panel.Parent = this;
            _panel.Location = new Point(0, 0);
            _panel.Dock = DockStyle.Fill;
            _panel.Margin = new Padding(0);
            _panel.Padding = new Padding(0);
            // The panel is brought to the front so it sits above the container's other child
            // controls.
            _panel.BringToFront();
        }
    }
}
