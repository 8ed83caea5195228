using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace GALVENO.UI.Common.Converters
{
	/// <summary>
	/// Shows the picture of an image file's path (the customer's logo). The picture is read whole
	/// when converted, so the file is not held open and the settings can replace it. A path to no
	/// file shows nothing.
	/// </summary>
	public class ImagePathConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string path = value as string;
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return null;
			}

			var image = new BitmapImage();
			image.BeginInit();
			image.CacheOption = BitmapCacheOption.OnLoad;
			image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
			image.UriSource = new Uri(Path.GetFullPath(path), UriKind.Absolute);
			image.EndInit();
			image.Freeze();
			return image;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
