using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Out
{
    /// <summary>
    /// Loads an image without checking its data, from a copy in memory, so the file is not kept
    /// open while the image lives.
    /// </summary>
    public static class ImageFast
    {
        public static Image FromFile(string fileName, out ImageFormat format)
        {
            Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName)), false, false);
            format = image.RawFormat;
            return image;
        }
    }
}
