using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// Reads, scales and writes the pictures the programs keep (the customer's logo, views of a
    /// model).
    /// </summary>
    public static class BitmapHelper
    {
        /// <summary>
        /// Decodes the picture in the stream, loaded whole, so the stream may be closed after.
        /// </summary>
        public static BitmapFrame ReadBitmapFrame(Stream stream)
        {
            return BitmapFrame.Create(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
        }

        /// <summary>
        /// The picture scaled to the size (in the units of its Width and Height).
        /// </summary>
        public static BitmapFrame FastResize(BitmapFrame image, Size size)
        {
            var scaled = new TransformedBitmap(image, new ScaleTransform(size.Width / image.Width, size.Height / image.Height));
            return BitmapFrame.Create(scaled);
        }

        /// <summary>
        /// The picture encoded as PNG.
        /// </summary>
        public static byte[] ToByteArray(BitmapFrame image)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(image);
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The picture drawn smoothly into a new one of the size.
        /// </summary>
        public static System.Drawing.Bitmap ResizeBitmap(System.Drawing.Image image, System.Drawing.Size size)
        {
            var resized = new System.Drawing.Bitmap(size.Width, size.Height);
            using (var graphics = System.Drawing.Graphics.FromImage(resized))
            {
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, size.Width, size.Height);
            }

            return resized;
        }
    }
}
