using System.Windows.Forms;

namespace DSContainer.Browser
{
    /// <summary>
    /// Message box shown over its owner and laid out right to left when the owner is.
    /// </summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            MessageBoxOptions options = 0;
            var control = owner as Control;
            if (control != null && control.RightToLeft == RightToLeft.Yes)
            {
                options = MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
            }
            return MessageBox.Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, options);
        }
    }
}
