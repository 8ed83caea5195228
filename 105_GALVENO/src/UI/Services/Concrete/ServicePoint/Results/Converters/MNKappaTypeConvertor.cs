/*
 * Maps an M-N-kappa point type to a short fixed label for display; the labels are literals, not
 * resources.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(TypeMNKappaPoint), typeof(string))]
	public class MNKappaTypeConvertor : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The unboxing cast throws NullReferenceException on null and InvalidCastException for
			// a boxed value of another type.
			switch ((TypeMNKappaPoint)value)
			{
				case TypeMNKappaPoint.RiseNMmax:
					return "Mr";

				case TypeMNKappaPoint.CrackingMoment:
					return "Mc";

				case TypeMNKappaPoint.Serviceability:
					return "Ms";

				case TypeMNKappaPoint.Ultimate:
					return "Mu";

				case TypeMNKappaPoint.DesignLoad:
					return "Md";

				case TypeMNKappaPoint.RiseFromTunnel:
					return "Mrr";
				case TypeMNKappaPoint.NotSpecified:
					// This is the only label that is a plain phrase and not an abbreviation.
					return "Not specified";
			}
			// Reached only for enum values that no case above lists.
			return string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
