/*
 * Uses a group box that fills the whole container as the holder. ActiveInput sits inside the box's
 * frame, and SetLabelText sets the box caption.
 */
using System.Windows.Forms;

namespace VelnoTro.Controls.InputControls
{
    public abstract class BoxedInputContainer : InputContainer
    {
        #region Elements

        private GroupBox _box;

        #endregion

        #region Initialization

        protected override void InitializeHolder()
        {
            _box = new GroupBox();
            Holder = _box;
            ConfigureGroupBox();
        }

        #endregion

        #region Box logic

        private void ConfigureGroupBox()
        {
            _box.Parent = this;
            _box.Location = new System.Drawing.Point(0, 0);
            _box.Dock = DockStyle.Fill;
            _box.Margin = new Padding(0);
            _box.Padding = new Padding(3);
            // BringToFront keeps the box above the container's other children.
            _box.BringToFront();
        }

        #endregion

        #region Access

        protected void SetLabelText(string value)
        {
            _box.Text = value;
        }

        #endregion
    }
}
