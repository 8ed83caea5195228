/*
 * Converts a CalculationType to the localized check title shown in results views, as a one-way WPF
 * binding converter. Convert unboxes the bound value and picks a Resources string for each listed
 * enum member. Several related sub-checks collapse onto one shared title, some members show their
 * own enum name, and anything unlisted gets a fixed fallback. ConvertBack is not supported, so
 * bindings using this converter must be one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.Results.Checks;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(CalculationType), typeof(string))]
	public class TypeCheckNameConvertor : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A null or non-CalculationType value makes this unboxing throw, so the binding must
			// supply a CalculationType.
			var type = (CalculationType)value;
			switch (type)
			{
				case CalculationType.ULSCheckAxialForce:
					return Resources.ULSCheckCapacity;
				case CalculationType.ULSCheckBending:
					return Resources.ULSCheckResponse;
				case CalculationType.ULSCheckShear:
					return Resources.ULSCheckShear;
				case CalculationType.ULSCheckTorsion:
					return Resources.ULSCheckTorsion;
				case CalculationType.ULSCheckBiaxialBending:
					return Resources.ULSCheckIntegration;
				case CalculationType.Fatigue:
					return Resources.Fatigue;
				// All three stress-limitation sub-checks share one title; the crack-width and
				// stiffness groups below work the same way.
				case CalculationType.SLSStressLimitationAxialForceConcrete:
				case CalculationType.SLSStressLimitationBendingConcrete:
				case CalculationType.SLSStressLimitationReinforcement:
					return Resources.SLSStressLimitation;
				case CalculationType.SLSCrackWidthMaximum:
				case CalculationType.SLSCrackWidthEirgid:
				case CalculationType.SLSCrackWidthAxialForce:
					return Resources.SLSCrackWidth;
				case CalculationType.SLSStiffnessMomentCurvature:
				case CalculationType.SLSStiffnessForceElongation:
				case CalculationType.SLSStiffnessForceRotation:
				case CalculationType.SLSStiffnessKd:
					return Resources.SLSCheckStiffnesses;
				case CalculationType.SLSDeflection:
					return Resources.SLSDeflection;
				case CalculationType.SLSBrittleFailure:
					return Resources.SLSBrittleFailure;
				case CalculationType.ULSCheckDetailing:
					return Resources.ULSCheckDetailing;	
				// These members have no resource string and display their enum name, e.g.
				// ULSCheckShearGFRP shows as "ULSCheckShearGFRP".
				case CalculationType.Mcr:
				case CalculationType.ULSCheckAxialForceGFRP:
				case CalculationType.ULSCheckBendingGFRP:
				case CalculationType.ULSCheckShearGFRP:
				case CalculationType.ULSCheckTorsionGFRP:
				case CalculationType.ULSCheckBiaxialBendingGFRP:
				case CalculationType.ULSCheckDetailingGFRP:
					return type.ToString();
				case CalculationType.ULSFireResistance:
					return Resources.FireResistance;
				// Any member not listed above falls to this literal, which is not localized.
				default:
					return "Not Specified";
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

}
