/*
 * Maps a cross-section joint's type to localized text for one-way bindings. The three-argument
 * overload fills in the current culture and calls the four-argument one, which returns text only
 * when the parameter is "Type".
 */
using GALVENO.StructModel.Libraries.CrossSection;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(ICssJoint), typeof(string))]
	public class JointConverter : IValueConverter
	{
		/// <summary>Converts in the current culture (the form the report tables call).</summary>
		public object Convert(object value, Type targetType, object parameter)
		{
			// The four-argument overload never reads its culture argument, so this overload gives
			// the same result whatever culture it passes.
			return this.Convert(value, targetType, parameter, CultureInfo.CurrentCulture);
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A non-null value that is not an ICssJoint throws InvalidCastException. A null value
			// skips to an empty string.
			ICssJoint joint = (ICssJoint)value;
			if (joint != null)
			{
				// The parameter is dereferenced only for a non-null joint; any value other than
				// "Type" gives an empty string.
				if (parameter.Equals("Type"))
				{
					// A joint type not listed in these cases falls out of the switch and returns
					// an empty string.
					switch (joint.Type)
					{
						case CssJointType.Rough:
							return UI.Concrete.ServicePoint.Properties.Resources.Rough;

						case CssJointType.Smooth:
							return UI.Concrete.ServicePoint.Properties.Resources.Smooth;

						case CssJointType.VerySmooth:
							return UI.Concrete.ServicePoint.Properties.Resources.VerySmooth;

						case CssJointType.Indented:
							return UI.Concrete.ServicePoint.Properties.Resources.Indented;

						case CssJointType.User:
							return UI.Concrete.ServicePoint.Properties.Resources.User;

					}
				}
			}
			return string.Empty;
		}

		private string Conv(double value, IValueConverter converter)
		{
			return (string)converter.Convert(value, typeof(double), null, null);
		}

		/// <summary>
		/// Only the forward direction is supported.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
