/*
 * Binds a SecondOrderEffectMethodEc2 selection to a pair of boolean flags, one per method, named
 * by the ConverterParameter "MethodStiffness" or "MethodCurvature". Convert reports whether the
 * value equals the named method, and ConvertBack turns a true flag back into that method, so each
 * flag can drive one choice of a two-way binding.
 */
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.MemberData.Concrete.Ec2;
using System;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.AddData.Converters
{
	#region ColumnDataEc2Converter

	/// <summary>
	/// A ValueConverter that converts ColumnDataEc2 value.
	/// </summary>
	[ValueConversion(typeof(ColumnDataEc2), typeof(string))]
	public class ColumnDataEc2Converter : IValueConverter
	{
			#region IValueConverter Members

			/// <summary>
			/// Convert ColumnDataEc2 value to bool format.
			/// </summary>
			/// <param name="value"></param>
			/// <param name="targetType"></param>
			/// <param name="parameter"></param>
			/// <param name="culture"></param>
			/// <returns></returns>
			public object Convert(object value, Type targetType, object parameter,
				System.Globalization.CultureInfo culture)
			{
				if (value != null)
				{
					if (parameter.Equals("MethodStiffness"))
					{
						// The value is unboxed straight to the enum, so the bound source must hold
						// a SecondOrderEffectMethodEc2; e.g. MethodBasedOnCurvature with parameter
						// "MethodStiffness" gives false.
						if ((SecondOrderEffectMethodEc2)value == SecondOrderEffectMethodEc2.MethodBasedOnStiffness)
						{
							return true;
						}

						return false;
					}

					if (parameter.Equals("MethodCurvature"))
					{
						if ((SecondOrderEffectMethodEc2)value == SecondOrderEffectMethodEc2.MethodBasedOnCurvature)
						{
							return true;
						}

						return false;
					}
				}

				return String.Empty;
			}

			/// <summary>
			/// Convert bool to SecondOrderEffectMethodEc2.
			/// </summary>
			/// <param name="value"></param>
			/// <param name="targetType"></param>
			/// <param name="parameter"></param>
			/// <param name="culture"></param>
			/// <returns></returns>
			public object ConvertBack(object value, Type targetType, object parameter,
				System.Globalization.CultureInfo culture)
			{
				if (value != null)
				{
					if (parameter.Equals("MethodStiffness"))
					{
						if ((bool)value)
						{
							return SecondOrderEffectMethodEc2.MethodBasedOnStiffness;
						}

						// A false flag yields null rather than naming the other method.
						return null;
					}

					if (parameter.Equals("MethodCurvature"))
					{
						if ((bool)value)
						{
							return SecondOrderEffectMethodEc2.MethodBasedOnCurvature;
						}

						return null;
					}
				}

				// A null value or an unrecognised parameter returns an empty string in both
				// directions.
				return String.Empty;
			}

			#endregion
		}			

	#endregion
}
