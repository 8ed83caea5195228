using System.Windows;

namespace PrideZa.ReportTools.ReportModel
{
    /// <summary>
    /// A picture in a report with its caption. Value is the picture's source (a file path or URL);
    /// Width and Height count only when the size mode is Stretch, a star length as a percentage.
    /// </summary>
    public class ImageBox
    {
        public enum ImageSizeMode
        {
            AutoSize,
            Stretch
        }

        public string Value { get; set; }

        public string Caption { get; set; }

        public ImageSizeMode SizeMode { get; set; }

        public GridLength Width { get; set; } = GridLength.Auto;

        public GridLength Height { get; set; } = GridLength.Auto;
    }
}
