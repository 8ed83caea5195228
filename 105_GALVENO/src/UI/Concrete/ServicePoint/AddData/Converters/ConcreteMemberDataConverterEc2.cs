/*
 * Produces display text for properties of a concrete member's data under the EC2 code, with the
 * ConverterParameter naming which property to show. Convert runs two tests in order: general
 * ConcreteMemberData properties (member type, two-way slab type) first, then EC2-only properties
 * such as exposure class, member importance, creep coefficient, traffic category, bridge type and
 * tightness class read from a ConcreteMemberDataEc2. Enum values map to localized resource
 * strings, and CreepCoeffValue formats the creep coefficient through CoeffConverter. Any unmatched
 * value, type or parameter ends in an empty string; ConvertBack is not supported.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.StructModel.Structure;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.AddData.Converters
{
	#region ConcreteMemberDataEC2Converter

	/// <summary>
	/// A ValueConverter that converts <see cref="ConcreteMemberData"/> value according to EC2 code.
	/// </summary>
	[ValueConversion(typeof(ConcreteMemberData), typeof(string))]
	public class ConcreteMemberDataConverterEc2 : IValueConverter
	{
		#region IValueConverter Members

		/// <summary>
		/// Convert ConcreteMemberData value to string format.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{

			ConcreteMemberData modelValue = value as ConcreteMemberData;
			// When the value is ConcreteMemberData but the parameter is neither "MemberType" nor
			// "TwoWaySlabType", control falls through to the EC2 block below rather than
			// returning.
			if (modelValue != null)
			{
				if (parameter.Equals("MemberType"))
				{
					switch (modelValue.MemberType)
					{
						case MemberType.Beam:
							return Properties.Resources.BeamText;
						case MemberType.Column:
							return Properties.Resources.ColumnText;
						case MemberType.BeamSlab:
							return Properties.Resources.BeamSlabText;
						// A shell is labelled by its slab subtype: Plate gives ShellPlate, Wall
						// gives ShellWall, Plate3D gives Wall, DeepBeam gives DeepBeam, and any
						// other subtype, such as Plate2D, falls to the Plate text.
						case MemberType.Shell:
							if (modelValue.TwoWaySlabType == TwoWaySlabType.Plate)
							{
								return Properties.Resources.ShellPlate;
							}
							if(modelValue.TwoWaySlabType == TwoWaySlabType.Wall)
                            {
								return Properties.Resources.ShellWall;
                            }
							if (modelValue.TwoWaySlabType == TwoWaySlabType.Plate3D)
							{
								return Properties.Resources.Wall;
							}
							if (modelValue.TwoWaySlabType == TwoWaySlabType.DeepBeam)
							{
								return Properties.Resources.DeepBeam;
							}
							return Properties.Resources.Plate;
						default:
							return String.Empty;
					}
				}

				if (parameter.Equals("TwoWaySlabType"))
				{
					// Same labels as the shell branch above, but an unlisted subtype returns an
					// empty string instead of the Plate text.
					switch (modelValue.TwoWaySlabType)
					{
						case TwoWaySlabType.DeepBeam:
							return Properties.Resources.DeepBeam;
						case TwoWaySlabType.Plate:
							return Properties.Resources.ShellPlate;
						case TwoWaySlabType.Wall:
							return Properties.Resources.ShellWall;
						case TwoWaySlabType.Plate2D:
							return Properties.Resources.Plate;
						case TwoWaySlabType.Plate3D:
							return Properties.Resources.Wall;
						default:
							return String.Empty;
					}
				}
			}

			if (value is IConcreteMemberDataEc2)
			{
				// Only an instance of ConcreteMemberDataEc2 gets past this cast; another
				// implementer of IConcreteMemberDataEc2 gives an empty string.
				ConcreteMemberDataEc2 valueModel = value as ConcreteMemberDataEc2;

				if (valueModel != null)
				{
					if (parameter.Equals("ExposureClass"))
					{
						return valueModel.ExposureClassesData.ToString();
					}
					if (parameter.Equals("MemberImportance"))
					{	
						// An importance with no matching case leaves the switch, fails every later
						// parameter check and reaches the final empty string.
						switch (valueModel.MemberImportance)
						{
							case MemberImportance.Major:
								return Properties.Resources.Major;
							case MemberImportance.Minor:
								return Properties.Resources.Minor;
						}
					}

					if (parameter.Equals("CreepCoeffInfinity"))
					{
						// The stored coefficient is shown only when its input mode is Defined; a
						// calculated one shows the Calculated label instead.
						return CreepCoeffValue(valueModel.CreepCoeffInfinityValue, valueModel.CreepCoeffInfinity);
					}

					if (parameter.Equals("TrafficCategories"))
					{
						switch (valueModel.TrafficCategories)
						{
							case TrafficCategoriesEc2.TrafficCategory0:
								return Properties.Resources.TrafficCategory0;
							case TrafficCategoriesEc2.TrafficCategory1:
								return Properties.Resources.TrafficCategory1;
							case TrafficCategoriesEc2.TrafficCategory2:
								return Properties.Resources.TrafficCategory2;
							case TrafficCategoriesEc2.TrafficCategory3:
								return Properties.Resources.TrafficCategory3;
						}
					}
					if (parameter.Equals("TypeOfBridge"))
					{
						switch (valueModel.TypeOfBridge)
						{
							case TypeOfBridgeEc2.RoadBridges:
								return Properties.Resources.RoadBridges;
							case TypeOfBridgeEc2.RailwayBridges:
								return Properties.Resources.RailwayBridges;
							case TypeOfBridgeEc2.FootBridges:
								return Properties.Resources.FootBridges;
							case TypeOfBridgeEc2.Undefined:
								return Properties.Resources.NotDefined;
						}
					}
					if (parameter.Equals("ClassificationOfTightness"))
					{
						switch (valueModel.ClassificationOfTightness)
						{
							case TightnessClass.ClassT0:
								return Properties.Resources.TightnessClass0;
							case TightnessClass.ClassT1:
								return Properties.Resources.TightnessClass1;
							case TightnessClass.ClassT2:
								return Properties.Resources.TightnessClass2;
							case TightnessClass.ClassT3:
								return Properties.Resources.TightnessClass3;
						}
					}
				}
			}
			return String.Empty;
		}
		/// <summary>
		/// Convert ConcreteMemberData value -> not supported.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion

		/// <summary>
		/// Creep coefficient value.
		/// </summary>
		/// <param name="inputValue"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		private string CreepCoeffValue(InputValue inputValue, double value)
		{
			// Calculated shows the resource label and ignores value; Defined formats value with a
			// new CoeffConverter, passing no parameter or culture; any other input mode gives an
			// empty string.
			switch (inputValue)
			{
				case InputValue.Calculated:
					{
						return Properties.Resources.Calculated;
					}
				case InputValue.Defined:
					{
						CoeffConverter converter = new CoeffConverter();
						// The result of CoeffConverter.Convert is cast to string, so it must
						// return a string or null.
						return (string)converter.Convert(value, typeof(double), null, null);
					}
			}
			return String.Empty;
		}

	}

	#endregion
}
