using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VelnoTro.Utils
{
    /// <summary>
    /// The grey prompt an empty text box shows (EM_SETCUEBANNER).
    /// </summary>
    public static class CueProvider
    {
        private const int EM_SETCUEBANNER = 0x1501;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);

        /// <summary>
        /// There is no user32 under Mono; the box then shows no prompt.
        /// </summary>
        public static void SetCue(TextBox textBox, string cue)
        {
            try
            {
                SendMessage(textBox.Handle, EM_SETCUEBANNER, IntPtr.Zero, cue);
            }
            catch (DllNotFoundException) { }
            catch (EntryPointNotFoundException) { }
        }
    }
}
