/*
 * Encodes a WPF BitmapImage as interlaced PNG bytes in memory.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.IO;

namespace SyneLin.WsBase
{
    public static class WsPictureHelper
    {
        /// <summary>
        /// Convert BitmaImage to byte[]
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public static byte[] BitmapImageToMemoryStream(BitmapImage img)
        {
            try
            {
                byte[] picture = null;
                // A null image returns null, and so does any exception during encoding, so a null
                // result doesn't tell the two apart.
                if (img != null)
                {
                    MemoryStream memstream = new MemoryStream();
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    // A single frame is built from the image, and the encoder writes it into the
                    // memory stream on Save.
                    encoder.Frames.Add(BitmapFrame.Create(img));
                    encoder.Interlace = PngInterlaceOption.On;

                    encoder.Save(memstream);
                    // ToArray returns a copy holding exactly the
                    // number of bytes written.
                    picture = memstream.ToArray();
                }
                return picture;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
