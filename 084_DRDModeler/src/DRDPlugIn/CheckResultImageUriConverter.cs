/*
 * Converts a boolean check result into an image URI inside one image folder. True and false each
 * select their own file name, and any non-boolean value gives null.
 */
using System;
using System.Windows.Data;

namespace DRDModeler.DRDPlugIn
{
	public class CheckResultImageUriConverter : IValueConverter
	{
		public CheckResultImageUriConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Null or any non-bool value skips both branches and returns null, so a bound image
			// shows nothing.
			if (value is bool)
			{
				bool checkResult = (bool)value;
				string imageFolderPath = QuoteA.OutlineTree.QuotePlugin(65741);
				if (checkResult)
				{
					return UriHelper.GetImageUri(ResourceHelper.Combine(imageFolderPath, QuoteA.OutlineTree.QuotePlugin(65844)));
				}
				else
				{
					return UriHelper.GetImageUri(ResourceHelper.Combine(imageFolderPath, QuoteA.OutlineTree.QuotePlugin(65871)));
				}
			}
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
