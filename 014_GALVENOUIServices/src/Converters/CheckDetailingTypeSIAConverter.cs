/*
 * Builds check captions for the SIA view from the same converter-parameter keys as the Ec2
 * converter, but returns the resource named after the key with an SIA suffix, usually followed by
 * a bracketed unit sign from PLConverter, ReinfRatioConverter or CoeffConverter. Only part of the
 * Ec2 key set is handled; any other parameter, such as MaxLongReinfDistanceColumn, gives an empty
 * string. The bound value must be a DetailingType, though only the parameter selects the text.
 */
using System;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.UI.Services.Properties;
using CI.Common.UnitConverters;

namespace GALVENO.UI.Services.Converters
{
	[System.Windows.Data.ValueConversion(typeof(DetailingType), typeof(String))]
	public class CheckDetailingTypeSIAConverter : System.Windows.Data.IValueConverter
	{
		/// <summary>
		/// targetType and culture are not read; keys are compared with Equals exactly and in
		/// sequence, the first match returns, and a null parameter throws on the first comparison.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The cast runs first, so a value of another type throws even for an unknown key.
			DetailingType actual = (DetailingType)value;

			if (parameter.Equals("MinLongReinfDistanceBeam"))
			{
				// If PLConverter returned "u" for 1 with "signOnly", the result would be
				// Resources.MinLongReinfDistanceBeamSIA followed by " [u]".
				var uc = (string) new PLConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MinLongReinfDistanceBeamSIA + " [" + uc + "]";
			}

			if (parameter.Equals("MinShearReinfPercentageBeam"))
			{
				var uc = (string)new ReinfRatioConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MinShearReinfPercentageBeamSIA + " [" + uc + "]";
			}

			if (parameter.Equals("MaxShearReinfDistanceBeam"))
			{
				var uc = (string) new PLConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MaxShearReinfDistanceBeamSIA + " [" + uc + "]";
			}

			// Unlike the Ec2 caption for the same key, this one has no bracketed unit sign.
			if (parameter.Equals("MaxShearReinfTransDistanceBeam"))
			{
				return Resources.MaxShearReinfTransDistanceBeamSIA;
			}

			if (parameter.Equals("MinLongReinfPercentageColumn"))
			{
				var uc = (string) new ReinfRatioConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MinLongReinfPercentageColumnSIA + " [" + uc + "]";
			}

			if (parameter.Equals("MaxLongReinfPercentageColumn"))
			{
				var uc = (string) new ReinfRatioConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MaxLongReinfPercentageColumnSIA + " [" + uc + "]";
			}

			if (parameter.Equals("MinLongReinfDistanceColumn"))
			{
				var uc = (string) new PLConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MinLongReinfDistanceColumnSIA + " [" + uc + "]";
			}
			
			if (parameter.Equals("MinLongReinfDiameterColumn"))
			{
				var uc = (string) new PLConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MinLongReinfDiameterColumnSIA + " [" + uc + "]";
			}
			// Returned without a unit, as in the Ec2 converter.
			if (parameter.Equals("MinLongReinfNumberColumn"))
			{
				return Resources.MinLongReinfNumberColumnSIA;
			}
			if (parameter.Equals("MaxShearReinfDistanceColumn"))
			{
				var uc = (string) new PLConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MaxShearReinfDistanceColumnSIA + " [" + uc + "]";
			}
			
			// Slab keys here cover only the longitudinal distances and the transverse ratio, so
			// the slab shear keys reach the empty result.
			if (parameter.Equals("MinLongReinfDistanceSlab"))
			{
				var uc = (string) new PLConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MinLongReinfDistanceSlabSIA + " [" + uc + "]";
			}
			if (parameter.Equals("MaxLongReinfDistanceSlab"))
			{
				var uc = (string) new PLConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MaxLongReinfDistanceSlabSIA + " [" + uc + "]";
			}
			if (parameter.Equals("MinTransLongReinfPercentageSlab"))
			{
				var uc = (string) new ReinfRatioConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MinTransLongReinfPercentageSlabSIA + " [" + uc + "]";
			}

			// This converter has no deep beam branches, so deep beam keys also reach the empty
			// result.
			if (parameter.Equals("MinLongReinfPercentageWall"))
			{
				var uc = (string) new ReinfRatioConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MinLongReinfPercentageWallSIA + " [" + uc + "]";
			}

			if (parameter.Equals("MaxLongReinfPercentageWall"))
			{
				var uc = (string) new ReinfRatioConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MaxLongReinfPercentageWallSIA + " [" + uc + "]";
			}
			if (parameter.Equals("MinTransLongReinfPercentageWall"))
			{
				var uc = (string) new ReinfRatioConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MinTransLongReinfPercentageWallSIA + " [" + uc + "]";
			}

			if (parameter.Equals("MinLongReinfDistanceWall"))
			{
				var uc = (string) new PLConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MinLongReinfDistanceWallSIA + " [" + uc + "]";
			}

			if (parameter.Equals("MaxLongReinfDistanceWall"))
			{
				var uc = (string) new PLConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MaxLongReinfDistanceWallSIA + " [" + uc + "]";
			}
			if (parameter.Equals("MinTendonDistance"))
			{
				var uc = (string) new PLConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MinTendonDistanceSIA + " [" + uc + "]";
			}
			if (parameter.Equals("MinDuctDistance"))
			{
				var uc = (string) new PLConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MinDuctDistanceSIA + " [" + uc + "]";
			}
			// As in the Ec2 converter, only the mandrel diameter takes its unit sign from
			// CoeffConverter.
			if (parameter.Equals("MinShearReinfMandrelDiameter"))
			{
				var uc = (string) new CoeffConverter().Convert(1d, typeof(double), "signOnly", null);
				return Resources.MinShearReinfMandrelDiameterSIA + " [" + uc + "]";
			}
			// Unmatched or non-string parameters fall through to an empty caption.
			return "";
		}

		/// <summary>
		/// One-way only; a binding that writes back through this converter throws
		/// NotImplementedException.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
