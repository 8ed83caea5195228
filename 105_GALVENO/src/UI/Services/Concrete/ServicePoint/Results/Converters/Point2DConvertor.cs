/*
 * Extracts the X or Y coordinate of a point, chosen by the parameter, and formats it through a
 * PLConverter. It accepts IdaComPoint2D and WPF Point values.
 */
using CI.Common.UnitConverters;
using CI.Geometry2D;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(IdaComPoint2D), typeof(string))]
	public class Point2DConvertor : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The result is 0 when the value is null, is not one of the two point types, or the
			// parameter is neither "X" nor "Y".
			double x = 0;
			if (value != null)
			{
				if (value is IdaComPoint2D)
				{
					IdaComPoint2D p = (IdaComPoint2D)value;
					// The parameter is read only when the value is a recognized point, so a null
					// parameter throws only in that case.
					if (parameter.Equals("X"))
						x = p.X;
					else if (parameter.Equals("Y"))
						x = p.Y;

				}
				else if (value is System.Windows.Point)
				{
					System.Windows.Point p = (System.Windows.Point)value;
					if (parameter.Equals("X"))
						x = p.X;
					else if (parameter.Equals("Y"))
						x = p.Y;
				}
			}

			PLConverter converter = new PLConverter();

			// Unlike the shape converter, the binding parameter ("X" or "Y") is passed on to
			// PLConverter unchanged.
			return (string)converter.Convert(x, typeof(double), parameter, null);
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
