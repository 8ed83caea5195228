using System;
using System.Globalization;
using System.Web;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GALVENO.Results.Checks;
using GALVENO.UI.Services.Properties;

namespace GALVENO.UI.Services.Converters
{
	/// <summary>
	/// Shows a check's outcome (a CheckResult, or a bool: valid or not) as the smile picture of
	/// CheckSmileImage: passed, failed, warning or not calculated. A WPF binding that asks for an
	/// image gets the picture; a report's table, which asks for text, gets the picture as an HTML
	/// img whose title and alt text is the outcome's tooltip. Other values give null.
	/// </summary>
	[ValueConversion(typeof(CheckResult), typeof(ImageSource))]
	public class CheckSmileImageConverter : IValueConverter
	{
		private const string ImageFolder = "pack://application:,,,/GALVENO.ServicesPresentation;component/Images/";

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string image;
			string toolTip;
			if (value is bool valid)
			{
				value = valid ? CheckResult.Ok : CheckResult.NotOk;
			}

			if (!(value is CheckResult result))
			{
				return null;
			}

			switch (result)
			{
				case CheckResult.Ok:
					image = "onebit_34.png";
					toolTip = Resources.CheckOkToolTip;
					break;
				case CheckResult.OkWithWarning:
					image = "onebit_36.png";
					toolTip = Resources.CheckWarningToolTip;
					break;
				case CheckResult.Fail:
				case CheckResult.FailedWarning:
				case CheckResult.Error:
				case CheckResult.NotOKLimitCurve:
					image = "onebit_35.png";
					toolTip = Resources.CheckNotOkToolTip;
					break;
				default:
					image = "onebit_37.png";
					toolTip = Resources.CheckNotCalculatedToolTip;
					break;
			}

			if (targetType != null && typeof(ImageSource).IsAssignableFrom(targetType))
			{
				return new BitmapImage(new Uri(ImageFolder + image));
			}

			string text = HttpUtility.HtmlAttributeEncode(toolTip);
			return new Microsoft.AspNetCore.Html.HtmlString(string.Format("<img src=\"{0}{1}\" alt=\"{2}\" title=\"{2}\"/>", ImageFolder, image, text));
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
