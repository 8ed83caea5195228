/*
 * Shows the outcome of one SIA detailing check from a ResULSDetailingOneCombiSIA as a localized
 * OK, NotOK, OFF or NotDone label, with the converter parameter naming the check. Each branch
 * first asks the result for that check's value, then tests whether the matching DetailingType flag
 * is set in the result's type. Only when the flag is set does the check value decide between OK
 * and NotOK. When the flag is cleared, the result's TypeInDirection decides between NotDone and
 * OFF. A parameter that matches no branch leaves the check false and so shows NotOK.
 */
using System;
using System.Windows;
using System.Resources;
using System.Windows.Data;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	/// <summary>
	/// Declared without an access modifier, so the class is internal to its assembly.
	/// </summary>
	[ValueConversion(typeof(ResULSDetailingOneCombiSIA), typeof(string))]
	class CheckDetailingResultSIAConverter : IValueConverter
	{
		/// <summary>
		/// The parameter must be a string check name, matched by exact, case-sensitive equality,
		/// and value must be a ResULSDetailingOneCombiSIA.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null value or another type fails at this cast before any check is read.
			ResULSDetailingOneCombiSIA result = (ResULSDetailingOneCombiSIA)value;
			bool check = false;

			// Checks
			if (parameter.Equals("MinLongReinfPercentage") == true)
			{
				// The check value is computed before the flag test, so it is evaluated even when
				// the flag is cleared and the value then goes unused.
				check = result.CheckMinLongReinfPercentageCheckValue();
				// Masking type with this one flag and comparing to OFF tests only whether this
				// check was requested in the result's own type; other flags set in type do not
				// matter.
				if ((result.type & DetailingType.MinLongReinfPercentage) == DetailingType.OFF)
				{
					// Example: if type lacks MinLongReinfPercentage and TypeInDirection is set but
					// also lacks it, the label is NotDone; if TypeInDirection is null, or it has
					// the flag while type does not, the label is OFF.
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MinLongReinfPercentage) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			else if (parameter.Equals("MaxLongReinfPercentage") == true)
			{
				// Every branch from here on repeats the same three-way pattern, pairing its own
				// check method with the flag of the same name, except the three transverse
				// longitudinal branches further down.
				check = result.CheckMaxLongReinfPercentageCheckValue();
				if ((result.type & DetailingType.MaxLongReinfPercentage) == DetailingType.OFF)
				{
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MaxLongReinfPercentage) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			else if (parameter.Equals("MinLongReinfDistance") == true)
			{
				check = result.CheckMinLongReinfDistanceCheckValue();
				if ((result.type & DetailingType.MinLongReinfDistance) == DetailingType.OFF)
				{
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MinLongReinfDistance) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			else if (parameter.Equals("MaxLongReinfDistance") == true)
			{
				check = result.CheckMaxLongReinfDistanceCheckValue();
				if ((result.type & DetailingType.MaxLongReinfDistance) == DetailingType.OFF)
				{
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MaxLongReinfDistance) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			else if (parameter.Equals("MinLongReinfDiameter") == true)
			{
				// MinLongReinfDiameter and MinLongReinfNumber have no transverse counterparts
				// among the branches.
				check = result.CheckMinLongReinfDiameterCheckValue();
				if ((result.type & DetailingType.MinLongReinfDiameter) == DetailingType.OFF)
				{
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MinLongReinfDiameter) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			else if (parameter.Equals("MinLongReinfNumber") == true)
			{
				check = result.CheckMinLongReinfNumberCheckValue();
				if ((result.type & DetailingType.MinLongReinfNumber) == DetailingType.OFF)
				{
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MinLongReinfNumber) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			else if (parameter.Equals("MinShearReinfPercentage") == true)
			{
				check = result.CheckMinShearReinfPercentageCheckValue();
				if ((result.type & DetailingType.MinShearReinfPercentage) == DetailingType.OFF)
				{
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MinShearReinfPercentage) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			else if (parameter.Equals("MaxShearReinfPercentage") == true)
			{
				check = result.CheckMaxShearReinfPercentageCheckValue();
				if ((result.type & DetailingType.MaxShearReinfPercentage) == DetailingType.OFF)
				{
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MaxShearReinfPercentage) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			else if (parameter.Equals("MaxShearReinfDistance") == true)
			{
				check = result.CheckMaxShearReinfDistanceCheckValue();
				if ((result.type & DetailingType.MaxShearReinfDistance) == DetailingType.OFF)
				{
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MaxShearReinfDistance) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			else if (parameter.Equals("MaxShearReinfTransDistance") == true)
			{
				// MaxShearReinfTransDistance has a flag of its own, unlike the transverse
				// longitudinal branches below.
				check = result.CheckMaxShearReinfTransDistanceCheckValue();
				if ((result.type & DetailingType.MaxShearReinfTransDistance) == DetailingType.OFF)
				{
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MaxShearReinfTransDistance) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			else if (parameter.Equals("MinShearReinfDiameter") == true)
			{
				check = result.CheckMinShearReinfDiameterCheckValue();
				if ((result.type & DetailingType.MinShearReinfDiameter) == DetailingType.OFF)
				{
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MinShearReinfDiameter) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			else if (parameter.Equals("MinShearReinfMandrelDiameter") == true)
			{
				check = result.CheckMinShearReinfMandrelDiameterCheckValue();
				if ((result.type & DetailingType.MinShearReinfMandrelDiameter) == DetailingType.OFF)
				{
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MinShearReinfMandrelDiameter) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			else if (parameter.Equals("MinTransLongReinfPercentage") == true)
			{
				// The transverse longitudinal percentage check is gated by MinLongReinfPercentage,
				// the same flag as the longitudinal one, so both show as enabled or disabled
				// together.
				check = result.CheckMinTransLongReinfPercentageCheckValue();
				if ((result.type & DetailingType.MinLongReinfPercentage) == DetailingType.OFF)
				{
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MinLongReinfPercentage) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			else if (parameter.Equals("MinTransLongReinfDistance") == true)
			{
				// Likewise gated by MinLongReinfDistance, the flag shared with the plain
				// MinLongReinfDistance branch.
				check = result.CheckMinTransLongReinfDistanceCheckValue();
				if ((result.type & DetailingType.MinLongReinfDistance) == DetailingType.OFF)
				{
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MinLongReinfDistance) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			else if (parameter.Equals("MaxTransLongReinfDistance") == true)
			{
				// Gated by MaxLongReinfDistance, the flag shared with the MaxLongReinfDistance
				// branch.
				check = result.CheckMaxTransLongReinfDistanceCheckValue();
				if ((result.type & DetailingType.MaxLongReinfDistance) == DetailingType.OFF)
				{
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MaxLongReinfDistance) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			else if (parameter.Equals("MinTendonDistance") == true)
			{
				// The tendon and duct spacing checks each use their own flag, MinTendonDistance
				// and MinDuctDistance.
				check = result.CheckMinTendonDistanceCheckValue();
				if ((result.type & DetailingType.MinTendonDistance) == DetailingType.OFF)
				{
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MinTendonDistance) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			else if (parameter.Equals("MinDuctDistance") == true)
			{
				// The order of the branches does not matter, because each parameter string matches
				// at most one of them.
				check = result.CheckMinDuctDistanceCheckValue();
				if ((result.type & DetailingType.MinDuctDistance) == DetailingType.OFF)
				{
					if (result.TypeInDirection != null && (result.TypeInDirection & DetailingType.MinDuctDistance) == DetailingType.OFF)
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
				}
			}
			// Example: parameter "MaxShearReinfDistance" with that flag set in type and
			// CheckMaxShearReinfDistanceCheckValue returning true gives OK; returning false gives
			// NotOK.
			return check ? GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OK : GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotOK;
		}


		/// <summary>
		/// Conversion is one-way; a two-way binding pushing a value back would throw here.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
