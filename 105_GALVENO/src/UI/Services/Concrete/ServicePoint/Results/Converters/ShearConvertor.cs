/*
 * Produces shear text chosen by the parameter. With "method" it maps a shear method to a fixed
 * clause-reference string. With "checkzone" it maps a bool to a resource text for with or without
 * reduction. Any other parameter gives an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	/// <summary>
	/// <see cref="IValueConverter"/> for transformation from "Shear parameter" to text for shear.
	/// </summary>
	public class ShearConvertor : IValueConverter
	{
		#region IValueConverter Members

		/// <inheritdoc/>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The parameter is dereferenced before anything else, so a null parameter throws
			// NullReferenceException.
			if (parameter.Equals("method"))
			{
				GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2.ShearMethod method = (GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2.ShearMethod)value;
				// Both has no single reference, so it shows nothing.
				if (method == GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2.ShearMethod.Both)
					return "";
				if (method == GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2.ShearMethod.VRdC)
					return "6.2.2(1)";
				if (method == GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2.ShearMethod.VRd)
					return "6.2.2(2)";
				// VRd and VRdTrans map to the same reference text.
				if (method == GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2.ShearMethod.VRdTrans)
					return "6.2.2(2)";
				// This is the only result that is a document code and not a clause number.
				if (method == GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2.ShearMethod.VEdTr)
					return "EN1168";
				if (method == GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2.ShearMethod.Bond)
					return "12.6.3";
				if (method == GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2.ShearMethod.VRdTransXz)
					return "6.2.3(3)";
				if (method == GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2.ShearMethod.VEdXZCant)
					return "6.2.5(1)";
				// Any method not listed above also gives an empty string.
				return "";
			}
			else if (parameter.Equals("checkzone"))
			{
				// Unboxing requires a boxed bool: true selects WithReduction and false selects
				// WithoutReduction.
				var result = (bool)value;
				if (result)
					return UI.Concrete.ServicePoint.Properties.Resources.WithReduction;
				else
					return UI.Concrete.ServicePoint.Properties.Resources.WithoutReduction;
			}
			// This is also returned for a "method" or "checkzone" value whose cases are all
			// handled above, but only for other parameters.
			return "";
		}
		/// <inheritdoc/>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
