/*
 * Converts a NonConformitySeverity into an image URI within the shared image folder. Pass, Warning
 * and NonConform each select their own file. Any other value falls back to the file that
 * CheckResultImageUriConverter uses for a false result.
 */
using System;
using System.Windows.Data;
using GALVENO.Services.NonConformity;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Defines icon of specified check state - warning, error
	/// </summary>
	[ValueConversion(typeof(int), typeof(System.Windows.Controls.Image))]
	public class SeverityImageConverter : IValueConverter
	{
		public SeverityImageConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Unboxing null throws NullReferenceException, and unboxing a value of an unrelated
			// type throws InvalidCastException. The bool converters return null in those cases
			// instead.
			var severity = (NonConformitySeverity)value;
			string imageFolderPath = QuoteA.OutlineTree.QuotePlugin(65741);
			switch (severity)
			{
				case NonConformitySeverity.Pass:
					return UriHelper.GetImageUri(ResourceHelper.Combine(imageFolderPath, QuoteA.OutlineTree.QuotePlugin(65925)));
				case NonConformitySeverity.Warning:
					return UriHelper.GetImageUri(ResourceHelper.Combine(imageFolderPath, QuoteA.OutlineTree.QuotePlugin(65898)));
				case NonConformitySeverity.NonConform:
					return UriHelper.GetImageUri(ResourceHelper.Combine(imageFolderPath, QuoteA.OutlineTree.QuotePlugin(65952)));
				// Reached for any value outside the three named cases, including numbers with no
				// named member, since an enum can hold any value of its underlying type.
				default:
					return UriHelper.GetImageUri(ResourceHelper.Combine(imageFolderPath, QuoteA.OutlineTree.QuotePlugin(65871)));
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
