/*
 * Builds the caption for one detailing check in the Ec2 view. The binding's converter parameter
 * names the check, and the localized resource text with the same name is returned, usually
 * followed by a unit sign in square brackets. The unit sign comes from a newly created unit
 * converter picked by the kind of quantity: ReinfRatioConverter for percentages, PLConverter for
 * distances and diameters, CoeffConverter for the mandrel diameter. The bound value must be a
 * DetailingType, but only the parameter selects the text. Keys are tried in sequence, the first
 * match returns, and an unknown key gives an empty string.
 */
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using System;
using System.Globalization;
using GALVENO.UI.Services.Properties;
using CI.Common.UnitConverters;

namespace GALVENO.UI.Services.Converters
{
	/// <summary>
	/// Tells WPF tooling that this converter maps a DetailingType source to a String target; the
	/// attribute is metadata only and enforces neither type at run time.
	/// </summary>
	[System.Windows.Data.ValueConversion( typeof( DetailingType ), typeof( String ) )]
	public class CheckDetailingTypeEc2Converter : System.Windows.Data.IValueConverter
	{
		/// <summary>
		/// targetType and culture are not read; every branch builds its result the same way, from
		/// the resource text and, for most keys, a bracketed unit sign.
		/// </summary>
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			// The cast runs before any key is checked, so a value of another type throws even when
			// the parameter matches no key.
			var actual = (DetailingType) value;

			// Matching uses parameter.Equals, which for a string parameter is an exact,
			// case-sensitive ordinal comparison; a key that differs only in casing reaches the
			// empty result, and a null parameter throws on this first comparison.
			if( parameter.Equals( "MinLongReinfPercentageBeam" ) )
			{
				// The unit sign is taken from the ratio converter by converting the number 1 with
				// the "signOnly" parameter and a null culture, then casting the result to string;
				// if it returned "u", the caption would be the resource text followed by " [u]".
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				// In this converter each key is spelled exactly like the Resources property it
				// returns, so a new check needs a matching resource entry and a branch of this
				// shape.
				return Resources.MinLongReinfPercentageBeam + " [" + uc + "]";
			}

			if( parameter.Equals( "MaxLongReinfPercentageBeam" ) )
			{
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxLongReinfPercentageBeam + " [" + uc + "]";
			}

			// Distance keys take their unit sign from PLConverter instead of ReinfRatioConverter;
			// swapping the converter in a branch changes only the text inside the brackets.
			if( parameter.Equals( "MinLongReinfDistanceBeam" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinLongReinfDistanceBeam + " [" + uc + "]";
			}

			if( parameter.Equals( "MaxLongReinfDistanceBeam" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxLongReinfDistanceBeam + " [" + uc + "]";
			}

			if( parameter.Equals( "MinShearReinfPercentageBeam" ) )
			{
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinShearReinfPercentageBeam + " [" + uc + "]";
			}

			if( parameter.Equals( "MaxShearReinfPercentageBeam" ) )
			{
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxShearReinfPercentageBeam + " [" + uc + "]";
			}

			if( parameter.Equals( "MaxShearReinfDistanceBeam" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxShearReinfDistanceBeam + " [" + uc + "]";
			}

			if( parameter.Equals( "MaxBentUpReinfDist" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxBentUpReinfDist + " [" + uc + "]";
			}

			if( parameter.Equals( "MaxShearReinfTransDistanceBeam" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxShearReinfTransDistanceBeam + " [" + uc + "]";
			}


			// Column keys follow the beam pattern, with the element name as the key's suffix.
			if( parameter.Equals( "MinLongReinfPercentageColumn" ) )
			{
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinLongReinfPercentageColumn + " [" + uc + "]";
			}

			if( parameter.Equals( "MaxLongReinfPercentageColumn" ) )
			{
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxLongReinfPercentageColumn + " [" + uc + "]";
			}

			if( parameter.Equals( "MinLongReinfDistanceColumn" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinLongReinfDistanceColumn + " [" + uc + "]";
			}
			if( parameter.Equals( "MaxLongReinfDistanceColumn" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxLongReinfDistanceColumn + " [" + uc + "]";
			}
			// Diameter limits also take their unit sign from PLConverter.
			if( parameter.Equals( "MinLongReinfDiameterColumn" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinLongReinfDiameterColumn + " [" + uc + "]";
			}
			// The minimum bar count is the only caption here returned without brackets, so its
			// text is the bare resource string.
			if( parameter.Equals( "MinLongReinfNumberColumn" ) )
			{
				return Resources.MinLongReinfNumberColumn;
			}
			if( parameter.Equals( "MinShearReinfPercentageColumn" ) )
			{
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinShearReinfPercentageColumn + " [" + uc + "]";
			}
			if( parameter.Equals( "MaxShearReinfPercentageColumn" ) )
			{
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxShearReinfPercentageColumn + " [" + uc + "]";
			}
			if( parameter.Equals( "MaxShearReinfDistanceColumn" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxShearReinfDistanceColumn + " [" + uc + "]";
			}
			if( parameter.Equals( "MaxShearReinfTransDistanceColumn" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxShearReinfTransDistanceColumn + " [" + uc + "]";
			}
			if( parameter.Equals( "MinShearReinfDiameterColumn" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinShearReinfDiameterColumn + " [" + uc + "]";
			}


			if( parameter.Equals( "MinLongReinfPercentageSlab" ) )
			{
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinLongReinfPercentageSlab + " [" + uc + "]";
			}

			if( parameter.Equals( "MaxLongReinfPercentageSlab" ) )
			{
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxLongReinfPercentageSlab + " [" + uc + "]";
			}

			if( parameter.Equals( "MinLongReinfDistanceSlab" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinLongReinfDistanceSlab + " [" + uc + "]";
			}
			if( parameter.Equals( "MaxLongReinfDistanceSlab" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxLongReinfDistanceSlab + " [" + uc + "]";
			}
			// The transverse slab keys keep the same split: the percentage takes the ratio unit,
			// the distance the PLConverter unit.
			if( parameter.Equals( "MinTransLongReinfPercentageSlab" ) )
			{
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinTransLongReinfPercentageSlab + " [" + uc + "]";
			}
			if( parameter.Equals( "MaxTransLongReinfDistanceSlab" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxTransLongReinfDistanceSlab + " [" + uc + "]";
			}
			if( parameter.Equals( "MinShearReinfPercentageSlab" ) )
			{
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinShearReinfPercentageSlab + " [" + uc + "]";
			}
			if( parameter.Equals( "MaxShearReinfDistanceSlab" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxShearReinfDistanceSlab + " [" + uc + "]";
			}
			if( parameter.Equals( "MaxShearReinfTransDistanceSlab" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxShearReinfTransDistanceSlab + " [" + uc + "]";
			}

			// The deep beam group has no maximum percentage branch, so a parameter such as
			// MaxLongReinfPercentageDeepBeam reaches the empty result.
			if( parameter.Equals( "MinLongReinfPercentageDeepBeam" ) )
			{
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinLongReinfPercentageDeepBeam + " [" + uc + "]";
			}

			if( parameter.Equals( "MinTransLongReinfPercentageDeepBeam" ) )
			{
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinTransLongReinfPercentageDeepBeam + " [" + uc + "]";
			}

			if( parameter.Equals( "MinLongReinfDistanceDeepBeam" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinLongReinfDistanceDeepBeam + " [" + uc + "]";
			}

			if( parameter.Equals( "MinTransLongReinfDistanceDeepBeam" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinTransLongReinfDistanceDeepBeam + " [" + uc + "]";
			}

			if( parameter.Equals( "MaxLongReinfDistanceDeepBeam" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxLongReinfDistanceDeepBeam + " [" + uc + "]";
			}

			if( parameter.Equals( "MaxTransLongReinfDistanceDeepBeam" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxTransLongReinfDistanceDeepBeam + " [" + uc + "]";
			}

			if( parameter.Equals( "MinLongReinfPercentageWall" ) )
			{
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinLongReinfPercentageWall + " [" + uc + "]";
			}

			if( parameter.Equals( "MaxLongReinfPercentageWall" ) )
			{
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxLongReinfPercentageWall + " [" + uc + "]";
			}
			if( parameter.Equals( "MinTransLongReinfPercentageWall" ) )
			{
				var uc = (string) new ReinfRatioConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinTransLongReinfPercentageWall + " [" + uc + "]";
			}

			if( parameter.Equals( "MinLongReinfDistanceWall" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinLongReinfDistanceWall + " [" + uc + "]";
			}

			if( parameter.Equals( "MaxLongReinfDistanceWall" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxLongReinfDistanceWall + " [" + uc + "]";
			}

			if( parameter.Equals( "MaxTransLongReinfDistanceWall" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MaxTransLongReinfDistanceWall + " [" + uc + "]";
			}

			// The tendon and duct keys carry no element suffix; they are matched like the others
			// and use the PLConverter unit.
			if( parameter.Equals( "MinTendonDistance" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinTendonDistance + " [" + uc + "]";
			}
			if( parameter.Equals( "MinDuctDistance" ) )
			{
				var uc = (string) new PLConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinDuctDistance + " [" + uc + "]";
			}
			// This is the only caption whose unit sign comes from CoeffConverter rather than
			// PLConverter or ReinfRatioConverter.
			if( parameter.Equals( "MinShearReinfMandrelDiameter" ) )
			{
				var uc = (string) new CoeffConverter().Convert( 1d, typeof( double ), "signOnly", null );
				return Resources.MinShearReinfMandrelDiameter + " [" + uc + "]";
			}

			// Reached when no key matches, including a parameter that is not a string, so the view
			// gets an empty caption rather than an exception.
			return "";
		}

		/// <summary>
		/// Captions are one-way; a TwoWay or OneWayToSource binding through this converter throws
		/// NotImplementedException when the target value changes.
		/// </summary>
		public object ConvertBack( object value, Type targetType, object parameter,
								   CultureInfo culture )
		{
			throw new NotImplementedException();
		}
	}
}
