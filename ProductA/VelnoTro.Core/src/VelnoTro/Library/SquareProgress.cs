/*
 * Animates a 16-pixel square through four bitmaps and mirrors each frame as the parent form's
 * icon. StartProgress saves the form's current icon and shows the first frame, each Step advances
 * _state cyclically, and StopProgress restores the saved icon. StopProgress restores nothing
 * unless StartProgress has run first.
 */
#region

using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using VelnoTro.Core.Properties;

#endregion

namespace VelnoTro.Library
{
    public partial class SquareProgress : UserControl
    {
        private Icon _iconBackup;

        /// <summary>
        /// Current frame, 1 to 4.
        /// </summary>
        private int _state = 1;

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr handle);

        public SquareProgress()
        {
            InitializeComponent();
        }

        public void StartProgress()
        {
            _iconBackup = ParentForm != null ? ParentForm.Icon : null;
            _state = 1;
            SetIconOfTheCurrentState();
        }

        public void StopProgress()
        {
            if ((ParentForm != null) && (_iconBackup != null))
            {
                ParentForm.Icon = _iconBackup;
            }
        }

        public void Step()
        {
            // Wraps past the last frame: from 4, newState is 5, so _state becomes 1 and the range
            // check leaves it there; from 2 it becomes 3.
            var newState = _state + 1;

            if (newState > 4)
            {
                _state = 1;
            }

            if (newState < 1)
            {
                _state = 4;
            }

            if ((newState == 1) || (newState == 2) || (newState == 3) || (newState == 4))
            {
                _state = newState;
            }

            SetIconOfTheCurrentState();
        }

        private void SetIconOfTheCurrentState()
        {
            try
            {
                var bmp = GetStateBitmap();
                
                pictureBox1.Image = bmp;
                
                if (ParentForm != null)
                {
                    // GetHicon creates an unmanaged icon handle that Icon.FromHandle does not own,
                    // so the form gets a clone and the handle is then freed with DestroyIcon.
                    var hIcon = bmp.GetHicon();
                    using (var tempIcon = Icon.FromHandle(hIcon))
                    {
                        ParentForm.Icon = (Icon)tempIcon.Clone();
                    }
                    DestroyIcon(hIcon);
                }
            }
            catch
            {
            }
        }

        private Bitmap GetStateBitmap()
        {
            Bitmap stateImage;
            switch (_state)
            {
                case 1:
                    stateImage = Resources.progress1;
                    break;

                case 2:
                    stateImage = Resources.progress2;
                    break;

                case 3:
                    stateImage = Resources.progress3;
                    break;

                case 4:
                    stateImage = Resources.progress4;
                    break;

                // Any other state falls back to the first frame.
                default:
                    stateImage = Resources.progress1;
                    break;
            }
            return stateImage;
        }
    }
}
