using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VelnoTro.Utils;

namespace VelnoTro.Modules
{
    /// <summary>
    /// Shows the picture of a standard table (png_previews of the module) in a large window.
    /// </summary>
    public static class VelnoTro_Image_Preview
    {
        public static void ViewTable(string moduleTag, string tableTag, string title)
        {
            string file = VelnoTro_Session.GetPreviewFile(moduleTag, tableTag);
            if (!File.Exists(file))
            {
                MessageBox.Show(file, title);
                return;
            }
            // Through a stream: the path holds backslashes, which file streams map under Mono
            // but the image loader does not.
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read))
            using (var bmp = new Bitmap(stream))
                UControls.ViewBitmapLarge(bmp);
        }
    }
}
