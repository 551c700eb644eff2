using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace VelnoTro.Core.BasicControls
{
    /// <summary>
    /// Scrollable picture of a table preview (png_previews of a module); the mouse wheel zooms it.
    /// A missing file leaves the control empty.
    /// </summary>
    public class VelnoTro_Image_Preview : UserControl
    {
        private const float MinZoom = 0.1f;
        private const float MaxZoom = 8.0f;
        private readonly PictureBox _picture;
        private float _zoom = 1.0f;

        public VelnoTro_Image_Preview()
        {
            _picture = new PictureBox { Location = new Point(0, 0), SizeMode = PictureBoxSizeMode.Zoom };
            _picture.Click += (s, e) => OnClick(e);
            Controls.Add(_picture);
            SetStyle(ControlStyles.Selectable, true);
        }

        public VelnoTro_Image_Preview(IContainer container) : this()
        {
            container.Add(this);
        }

        public void ClearPicture()
        {
            Image old = _picture.Image;
            _picture.Image = null;
            _picture.Size = Size.Empty;
            if (old != null) old.Dispose();
        }

        /// <summary>
        /// Shows the picture at its own size; the file is read into memory and not kept open.
        /// </summary>
        public void LoadPicture(string fileName)
        {
            ClearPicture();
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName)) return;
            using (var stream = new MemoryStream(File.ReadAllBytes(fileName)))
            using (var image = Image.FromStream(stream))
            {
                _picture.Image = new Bitmap(image);
            }
            _zoom = 1.0f;
            ApplyZoom();
        }

        /// <summary>
        /// One wheel notch (120) zooms in or out by 10%.
        /// </summary>
        public void MouseWheelReact(int delta)
        {
            if (_picture.Image == null) return;
            _zoom = Math.Max(MinZoom, Math.Min(MaxZoom, _zoom * (float)Math.Pow(1.1, delta / 120.0)));
            ApplyZoom();
        }

        private void ApplyZoom()
        {
            Size size = _picture.Image.Size;
            _picture.Size = new Size((int)(size.Width * _zoom), (int)(size.Height * _zoom));
        }
    }
}
