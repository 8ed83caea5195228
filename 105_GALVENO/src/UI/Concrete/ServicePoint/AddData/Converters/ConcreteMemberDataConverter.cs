/*
 * Converts concrete member data into display text for a ConverterParameter of "MemberType" or
 * "TwoWaySlabType". When the value is a ConcreteMemberData and the parameter matches, the text
 * comes from the local switches. Otherwise the value is passed on to the GFRP, Ec2 or SIA
 * converter, tested in that order, and the first type that matches does the conversion. Anything
 * left gives an empty string.
 */
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.AddData.Converters
{
	[ValueConversion(typeof(ConcreteMemberData), typeof(string))]
	public class ConcreteMemberDataConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			ConcreteMemberData concreteMemberData = value as ConcreteMemberData;
			if (concreteMemberData != null)
			{
				if (parameter.Equals("MemberType"))
				{
					switch (concreteMemberData.MemberType)
					{
					case MemberType.Beam:
						return Resources.BeamText;
					case MemberType.Column:
						return Resources.ColumnText;
					case MemberType.BeamSlab:
						return Resources.BeamSlabText;
					// A two-way slab is named by its slab subtype, so TwoWaySlabType.Wall gives
					// Resources.Wall; a subtype other than the four tested falls back to the plate
					// text.
					case MemberType.TwoWaySlab:
						if (concreteMemberData.TwoWaySlabType == TwoWaySlabType.ShellPlate)
						{
							return Resources.ShellPlate;
						}
						if (concreteMemberData.TwoWaySlabType == TwoWaySlabType.ShellWall)
						{
							return Resources.ShellWall;
						}
						if (concreteMemberData.TwoWaySlabType == TwoWaySlabType.Wall)
						{
							return Resources.Wall;
						}
						if (concreteMemberData.TwoWaySlabType == TwoWaySlabType.DeepBeam)
						{
							return Resources.DeepBeam;
						}
						return Resources.Plate;
					default:
						return string.Empty;
					}
				}
				else if (parameter.Equals("TwoWaySlabType"))
				{
					// Here, unlike in the MemberType case, an unlisted subtype gives an empty
					// string rather than the plate text.
					switch (concreteMemberData.TwoWaySlabType)
					{
					case TwoWaySlabType.DeepBeam:
						return Resources.DeepBeam;
					case TwoWaySlabType.ShellPlate:
						return Resources.ShellPlate;
					case TwoWaySlabType.ShellWall:
						return Resources.ShellWall;
					case TwoWaySlabType.Plate:
						return Resources.Plate;
					case TwoWaySlabType.Wall:
						return Resources.Wall;
					default:
						return string.Empty;
					}
				}
			}
			// Also reached when the value is a ConcreteMemberData but the parameter is neither
			// name; a fresh converter is created for each call and receives the original arguments
			// unchanged.
			if (value is GALVENO.Services.MemberData.Concrete.GFRP.ConcreteMemberDataGFRP)
			{
				return new ConcreteMemberDataConverterGFRP().Convert(value, targetType, parameter, culture);
			}
			if (value is ConcreteMemberDataEc2)
			{
				return new ConcreteMemberDataConverterEc2().Convert(value, targetType, parameter, culture);
			}
			if (value is GALVENO.Services.MemberData.Concrete.SIA.ConcreteMemberDataSIA)
			{
				return new ConcreteMemberDataConverterSIA().Convert(value, targetType, parameter, culture);
			}
			return string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
