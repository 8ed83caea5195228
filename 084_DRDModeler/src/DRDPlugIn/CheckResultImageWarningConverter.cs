/*
 * Converts a boolean check result into an image URI. True uses the same file key as
 * CheckResultImageUriConverter, and false uses the key that SeverityImageConverter shows for
 * Warning. Any non-boolean value returns null.
 */
using System;
using System.Windows.Data;

namespace DRDModeler.DRDPlugIn
{
	public class CheckResultImageWarningConverter : IValueConverter
	{
		public CheckResultImageWarningConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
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
					return UriHelper.GetImageUri(ResourceHelper.Combine(imageFolderPath, QuoteA.OutlineTree.QuotePlugin(65898)));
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
