// Stand-in for TX Text Control .NET for WPF (commercial, not served): images. An image sits in the document as
// an ImageInline holding its bytes; it shows the picture when WPF can decode it, otherwise a grey box.
using System.Collections;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TXTextControl
{
    public enum ImageSaveMode { Auto, SaveAsFileReference, Embed }

    public class ImageInline : InlineUIContainer
    {
        public string ImageName { get; set; }

        /// <summary>The image bytes, base64.</summary>
        public string Data { get; set; }

        public ImageSaveMode SaveMode { get; set; }

        internal void Rebuild()
        {
            try
            {
                var frame = BitmapFrame.Create(new MemoryStream(Convert.FromBase64String(Data ?? "")), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                Child = new System.Windows.Controls.Image { Source = frame, Stretch = Stretch.None };
            }
            catch (Exception)
            {
                Child = new Border
                {
                    Width = 160,
                    Height = 120,
                    Background = Brushes.LightGray,
                    Child = new TextBlock { Text = ImageName, Margin = new Thickness(4) },
                };
            }
        }
    }

    public class Image
    {
        internal readonly ImageInline Inline;

        public Image(Stream imageData)
        {
            var bytes = new MemoryStream();
            imageData.Position = 0;
            imageData.CopyTo(bytes);
            Inline = new ImageInline { Data = Convert.ToBase64String(bytes.ToArray()) };
            Inline.Rebuild();
        }

        internal Image(ImageInline inline)
        {
            Inline = inline;
        }

        public string Name
        {
            get => Inline.ImageName;
            set
            {
                Inline.ImageName = value;
                Inline.Rebuild();
            }
        }

        /// <summary>The stand-in always keeps the image bytes in the document.</summary>
        public ImageSaveMode SaveMode
        {
            get => Inline.SaveMode;
            set => Inline.SaveMode = value;
        }
    }

    public class ImageCollection : IEnumerable
    {
        private readonly WPF.TextControl _owner;

        internal ImageCollection(WPF.TextControl owner)
        {
            _owner = owner;
        }

        /// <summary>Inserts the image inline at a zero-based text position.</summary>
        public bool Add(Image image, int textPosition)
        {
            FlowText.Insert(image.Inline, FlowText.PointerAt(_owner.Document, textPosition));
            return true;
        }

        public IEnumerator GetEnumerator() => FlowText.Descendants<ImageInline>(_owner.Document).Select(i => new Image(i)).ToList().GetEnumerator();
    }
}
