using CI.Common.UnitConverters;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.GFRP;
using GALVENO.StructModel.Structure;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.AddData.Converters
{
	#region ConcreteMemberDataConverterGFRP

	/// <summary>
	/// A ValueConverter that converts <see cref="ConcreteMemberDataGFRP"/> value to string format.
	/// </summary>
	[ValueConversion(typeof(ConcreteMemberDataGFRP), typeof(string))]
	public class ConcreteMemberDataConverterGFRP : IValueConverter
	{
		#region IValueConverter Members

		/// <summary>
		/// Convert ConcreteMemberDataGFRP value to string format.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			// Only ConcreteMemberDataGFRP instances are handled; another implementation of the
			// interface passes this test but gets an empty string.
			if (value is IConcreteMemberDataGFRP)
			{
				ConcreteMemberDataGFRP valueModel = value as ConcreteMemberDataGFRP;

				if (valueModel != null)
				{
					// GFRP members expose only exposure class and creep coefficient here; any
					// other parameter returns an empty string.
					if (parameter.Equals("ExposureClass"))
					{
						return valueModel.ExposureClassesData.ToString();
					}
					if (parameter.Equals("CreepCoeffInfinity"))
					{
						return CreepCoeffValue(valueModel.CreepCoeffInfinityValue, valueModel.CreepCoeffInfinity);
					}
				}
			}

			return String.Empty;
		}

		/// <summary>
		/// Convert ConcreteMemberDataGFRP value -> not supported.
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
			// Calculated shows a label, Defined shows the formatted number, and any other mode
			// yields an empty string.
			switch (inputValue)
			{
				case InputValue.Calculated:
					{
						return Properties.Resources.Calculated;
					}
				case InputValue.Defined:
					{
						CoeffConverter converter = new CoeffConverter();
						// The culture argument is null, so the number's format is left to
						// CoeffConverter.
						return (string)converter.Convert(value, typeof(double), null, null);
					}
			}
			return String.Empty;
		}
	}

	#endregion
}
