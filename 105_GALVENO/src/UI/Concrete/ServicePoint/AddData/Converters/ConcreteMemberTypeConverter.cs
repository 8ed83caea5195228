/*
 * Lets a set of boolean controls, one per MemberType, bind to a single MemberType value, with the
 * ConverterParameter naming the control. Convert tells whether the value equals that control's
 * type; ConvertBack turns the control's state back into a MemberType, falling back to Beam
 * whenever a control is cleared or the parameter is unknown.
 */
using System;
using System.Windows.Data;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Concrete.ServicePoint.AddData.Converters
{
	#region ConcreteMemberTypeConverter

	/// <summary>
	/// A ValueConverter that converts <see cref="MemberType"/> value to a bool/string format and back.
	/// </summary>
	[ValueConversion(typeof(MemberType), typeof(string))]
	public class ConcreteMemberTypeConverter : IValueConverter
	{
		#region IValueConverter Members

		/// <summary>
		/// Convert MemberType value to bool or to string format.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			// The value is unboxed with no null test, so the source must supply a MemberType; e.g.
			// Shell with "MemberTypeCheckShell" gives true, with "MemberTypeCheckWall" false.
			MemberType modelValue = (MemberType)value;

			if (parameter.Equals("MemberTypeCheckBeam"))
			{
				if (modelValue == MemberType.Beam)
				{
					return true;
				}

				return false;
			}

			if (parameter.Equals("MemberTypeCheckColumn"))
			{
				if (modelValue == MemberType.Column)
				{
					return true;
				}

				return false;
			}

			if (parameter.Equals("MemberTypeCheckBeamSlab"))
			{
				if (modelValue == MemberType.BeamSlab)
				{
					return true;
				}

				return false;
			}

			if (parameter.Equals("MemberTypeCheckShell"))
			{
				if (modelValue == MemberType.Shell)
				{
					return true;
				}

				return false;
			}

			if (parameter.Equals("MemberTypeCheckPlate"))
			{
				if (modelValue == MemberType.Plate)
				{
					return true;
				}

				return false;
			}

			if (parameter.Equals("MemberTypeCheckWall"))
			{
				if (modelValue == MemberType.Wall)
				{
					return true;
				}

				return false;
			}

			// An unknown parameter yields an empty string, not a bool.
			return String.Empty;
		}

		/// <summary>
		/// Convert bool to MemberType value and back.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			// value must be a bool; it is unboxed before the parameter is tested, so even the Beam
			// case reads it.
			bool val = (bool)value;

			// The Beam control maps to Beam whatever its state, since Beam is also the fallback
			// for every other control.
			if (parameter.Equals("MemberTypeCheckBeam"))
			{
				return MemberType.Beam;
			}

			if (parameter.Equals("MemberTypeCheckColumn"))
			{
				if (val)
				{
					return MemberType.Column;
				}
				else
				{
					// Example: clearing the Column control, ConvertBack(false, ...,
					// "MemberTypeCheckColumn"), returns Beam rather than the type held before.
					return MemberType.Beam;
				}
			}

			if (parameter.Equals("MemberTypeCheckBeamSlab"))
			{
				if (val)
				{
					return MemberType.BeamSlab;
				}
				else
				{
					return MemberType.Beam;
				}
			}

			if (parameter.Equals("MemberTypeCheckShell"))
			{
				if (val)
				{
					return MemberType.Shell;
				}
				else
				{
					return MemberType.Beam;
				}
			}

			if (parameter.Equals("MemberTypeCheckPlate"))
			{
				if (val)
				{
					return MemberType.Plate;
				}
				else
				{
					return MemberType.Beam;
				}
			}

			if (parameter.Equals("MemberTypeCheckWall"))
			{
				if (val)
				{
					return MemberType.Wall;
				}
				else
				{
					return MemberType.Beam;
				}
			}

			// An unrecognised parameter also resolves to Beam.
			return MemberType.Beam;
		}

		#endregion
	}		
	
	#endregion
}
