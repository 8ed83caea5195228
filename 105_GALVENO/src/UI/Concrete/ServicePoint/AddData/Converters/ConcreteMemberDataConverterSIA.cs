/*
 * Produces display text for properties of a concrete member's data under the SIA code, selected by
 * the ConverterParameter. Convert first handles member type and two-way slab type for any
 * ConcreteMemberData, then reads exposure class, creep coefficient, member importance and
 * crack-width requirement from a ConcreteMemberDataSIA. Enum values become localized resource
 * strings, the creep coefficient goes through CreepCoeffValue, and every unmatched case returns an
 * empty string; ConvertBack throws.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.StructModel.Structure;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.AddData.Converters
{
	#region ConcreteMemberDataConverterSIA

	/// <summary>
	/// A ValueConverter that converts <see cref="ConcreteMemberData"/> value according to SIA code.
	/// </summary>
	[ValueConversion(typeof(ConcreteMemberDataSIA), typeof(string))]
	public class ConcreteMemberDataConverterSIA : IValueConverter
	{
        #region Methods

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
			// A parameter other than "MemberType" and "TwoWaySlabType" does not return here but
			// continues to the SIA block below.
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
						// Example: a Shell with TwoWaySlabType.Plate3D shows the Wall text, and
						// one with Plate2D, matching none of the four checks, shows Plate.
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
					// Unlike the shell branch, a subtype outside the five cases returns an empty
					// string.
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

			if (value is IConcreteMemberDataSIA)
			{
				// Only the ConcreteMemberDataSIA class passes this cast; any other
				// IConcreteMemberDataSIA gives an empty string.
				ConcreteMemberDataSIA valueModel = value as ConcreteMemberDataSIA;

				if (valueModel != null)
				{
					if (parameter.Equals("ExposureClass"))
					{
						return valueModel.ExposureClassesData.ToString();
					}
					if (parameter.Equals("CreepCoeffInfinity"))
					{
						return CreepCoeffValue(valueModel.CreepCoeffInfinityValue, valueModel.CreepCoeffInfinity);
					}
					if (parameter.Equals("MemberImportance"))
					{
						// SIA labels importance as primary or secondary, where the EC2 converter
						// uses the major and minor texts for the same enum values.
						switch (valueModel.MemberImportance)
						{
							case MemberImportance.Major:
								return Properties.Resources.PrimaryImportance;
							case MemberImportance.Minor:
								return Properties.Resources.SecondaryImportance;
						}
					}
					if (parameter.Equals("RequirementCrackWidth"))
					{
						// The "RequirementCrackWidth" parameter reads the CrackRequirements
						// property; an unmatched level drops through to the empty string.
						switch (valueModel.CrackRequirements)
						{
							case CrackRequirements.Normal:
								return Properties.Resources.CrackRequirementsNormal;
							case CrackRequirements.Increased:
								return Properties.Resources.CrackRequirementsIncreased;
							case CrackRequirements.High:
								return Properties.Resources.CrackRequirementsHigh;
						}
					}
				}
			}

			// Reached when value is null, of another type, or when the parameter or enum value
			// matches no case.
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

		#region Private Methods

		/// <summary>
		/// Creep coefficient value.
		/// </summary>
		/// <param name="inputValue"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		private string CreepCoeffValue(InputValue inputValue, double value)
		{
			// Same rule as the EC2 converter: Calculated shows the label, Defined formats the
			// number with CoeffConverter, anything else is empty.
			switch (inputValue)
			{
				case InputValue.Calculated:
					{
						return Properties.Resources.Calculated;
					}
				case InputValue.Defined:
					{
						CoeffConverter converter = new CoeffConverter();
						return (string)converter.Convert(value, typeof(double), null, null);
					}
			}
			return String.Empty;
		}

		#endregion

	}

	#endregion
}
