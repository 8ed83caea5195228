/*
 * Turns one detailing-check result into a status text for the single check named by the converter
 * parameter. A matched parameter first evaluates that check's value. Then the converter tests
 * whether the check's bit is set in the result's type mask. If the bit is absent, it returns
 * NotDone when the per-direction mask exists but lacks the matching direction bit, and OFF
 * otherwise. If the bit is present, control falls through to the end, where the evaluated value
 * gives OK or NotOK. Only one parameter string can match, so later blocks are passed by.
 */
using System;
using System.Windows.Data;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	/// <summary>
	/// Converting CheckDetailingResultEC2 to status (string).
	/// </summary>
	[ValueConversion(typeof(ResULSDetailingOneCombiEC2), typeof(string))]
	class CheckDetailingResultEc2Converter : IValueConverter
	{
		#region IValueConverter Members

		/// <summary>
		/// value is cast directly, so a binding that delivers another type throws
		/// InvalidCastException here.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Stays false when the parameter names no known check, so an unknown parameter ends as
			// NotOK rather than an error.
			bool result = false;
			ResULSDetailingOneCombiEC2 detailingResults = (ResULSDetailingOneCombiEC2)value;
			if (parameter.Equals("MinLongReinfPercentage"))
			{
				// The check value is computed before the enabled test below, so it is evaluated
				// even when the returned status ends up OFF or NotDone.
				result = detailingResults.CheckMinLongReinfPercentageCheckValue();
				// A zero AND means this check is not switched on in the result's type mask.
				if (((detailingResults.type) & RebarDetailingType.MinLongReinfPercentage) == 0)
				{
					// With TypeInDirection null, OFF is returned. NotDone is returned only when a
					// direction mask is present but lacks Perimeter1; for example, a mask holding
					// only LongRebarSpacing gives NotDone.
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.Perimeter1) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			// Every block from here through MinShearReinfMandrelDiameter follows the same pattern,
			// pairing one RebarDetailingType bit with one DetailingType direction bit.
			if (parameter.Equals("MaxLongReinfPercentage"))
			{
				result = detailingResults.CheckMaxLongReinfPercentageCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MaxLongReinfPercentage) == 0)
				{
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.Perimeter2) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			if (parameter.Equals("MinLongReinfDistance"))
			{
				result = detailingResults.CheckMinLongReinfDistanceCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MinLongReinfDistance) == 0)
				{
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.LongRebarSpacing) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			if (parameter.Equals("MaxLongReinfDistance"))
			{
				result = detailingResults.CheckMaxLongReinfDistanceCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MaxLongReinfDistance) == 0)
				{
					if (detailingResults.TypeInDirection != null && ((detailingResults.TypeInDirection & DetailingType.MaxLongRebarSpacing) == DetailingType.None))
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			if (parameter.Equals("MinLongReinfDiameter"))
			{
				result = detailingResults.CheckMinLongReinfDiameterCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MinLongReinfDiameter) == 0)
				{
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.LongitudinalRebarDiameter) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			if (parameter.Equals("MinLongReinfNumber"))
			{
				result = detailingResults.CheckMinLongReinfNumberCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MinLongReinfNumber) == 0)
				{
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.LongitudinalRebarNumber) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			// The shear-reinforcement checks start here and use their own pair of bits in the two
			// masks.
			if (parameter.Equals("MinShearReinfPercentage"))
			{
				result = detailingResults.CheckMinShearReinfPercentageCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MinShearReinfPercentage) == 0)
				{
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.ShearReinforcementRatio) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			if (parameter.Equals("MaxShearReinfPercentage"))
			{
				result = detailingResults.CheckMaxShearReinfPercentageCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MaxShearReinfPercentage) == 0)
				{
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.MaximumShearReinforcement) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			if (parameter.Equals("MaxShearReinfDistance"))
			{
				result = detailingResults.CheckMaxShearReinfDistanceCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MaxShearReinfDistance) == 0)
				{
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.MaxLongitudanalSpacing) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			// The torsion stirrup spacing check is handled the same way as the other checks.
			if (parameter.Equals("MaxSpacingOfTorsionStirrups"))
			{
				result = detailingResults.CheckMaxSpacingOfTorsionStirrupsCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MaxSpacingOfTorsionStirrups) == 0)
				{
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.MaxSpacingOfTorsionStirrup) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			// The bent-up bar distance check is handled the same way as the other checks.
			if (parameter.Equals("MaxBentUpReinfDist"))
			{
				result = detailingResults.CheckMaxBentUpReinfDistCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MaxBentUpReinfDist) == 0)
				{
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.MaxBentUpDistance) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			if (parameter.Equals("MaxShearReinfTransDistance"))
			{
				result = detailingResults.CheckMaxShearReinfTransDistanceCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MaxShearReinfTransDistance) == 0)
				{
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.MaxTransversalSpacing) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			if (parameter.Equals("MinShearReinfDiameter"))
			{
				result = detailingResults.CheckMinShearReinfDiameterCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MinShearReinfDiameter) == 0)
				{
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.ShearReinforcementDiameter) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			if (parameter.Equals("MinShearReinfMandrelDiameter"))
			{
				result = detailingResults.CheckMinShearReinfMandrelDiameterCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MinShearReinfMandrelDiameter) == 0)
				{
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.MandrelSizeOfWeldedLinks) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			/*************************************
			 *  POST-TENSIONED CONCRETE ELEMENTS *
			 *************************************/

			if (parameter.Equals("MinTransLongReinfPercentage"))
			{
				// The transverse variants call their own check methods but test the same
				// RebarDetailingType and DetailingType bits as the matching longitudinal checks
				// above. As a result, their OFF and NotDone states follow those longitudinal
				// settings.
				result = detailingResults.CheckMinTransLongReinfPercentageCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MinLongReinfPercentage) == 0)
				{
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.Perimeter1) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			if (parameter.Equals("MinTransLongReinfDistance"))
			{
				result = detailingResults.CheckMinTransLongReinfDistanceCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MinLongReinfDistance) == 0)
				{
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.LongRebarSpacing) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			if (parameter.Equals("MaxTransLongReinfDistance"))
			{
				result = detailingResults.CheckMaxTransLongReinfDistanceCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MaxLongReinfDistance) == 0)
				{
					if (detailingResults.TypeInDirection != null && ((detailingResults.TypeInDirection & DetailingType.MaxLongRebarSpacing) == DetailingType.None))
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			// The tendon and duct distance checks use bits with matching names in both masks.
			if (parameter.Equals("MinTendonDistance"))
			{
				result = detailingResults.CheckMinTendonDistanceCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MinTendonDistance) == 0)
				{
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.MinTendonDistance) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			if (parameter.Equals("MinDuctDistance"))
			{
				result = detailingResults.CheckMinDuctDistanceCheckValue();
				if (((detailingResults.type) & RebarDetailingType.MinDuctDistance) == 0)
				{
					if (detailingResults.TypeInDirection != null && (detailingResults.TypeInDirection & DetailingType.MinDuctDistance) == DetailingType.None)
					{
						return Resources.NotDone;
					}

					return Resources.OFF;
				}
			}

			// This is reached only when the selected check is enabled in the type mask, or when no
			// parameter matched.
			if (result == true)
			{
				return Resources.OK;
			}


			return Resources.NotOK;
		}

		/// <summary>
		/// Only one-way binding is supported; converting back always throws.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
