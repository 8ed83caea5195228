using System.Windows.Data;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// The unit converters that the checks and their reports write values with: each turns a value in the
	/// base unit into the text in the unit chosen for its kind of quantity ("htmlSign" gives the unit's sign).
	/// </summary>
	public interface IUnitConverterWrapper
	{
		/// <summary>Gets the converter of forces.</summary>
		IValueConverter ForceConverter { get; }

		/// <summary>Gets the converter of stresses.</summary>
		IValueConverter StressConverter { get; }

		/// <summary>Gets the converter of the lengths of parts.</summary>
		IValueConverter LengthConverter { get; }

		/// <summary>Gets the converter of areas of sections.</summary>
		IValueConverter AreaConverter { get; }

		/// <summary>Gets the converter of the values of checks.</summary>
		IValueConverter CheckValueConverter { get; }

		/// <summary>Gets the converter of angles.</summary>
		IValueConverter AngleConverter { get; }

		/// <summary>Gets the converter of coefficients.</summary>
		IValueConverter CoeffConverter { get; }

		/// <summary>Gets the converter of section moduli.</summary>
		IValueConverter ConverterLLL { get; }

		/// <summary>Gets the converter of second moments of area.</summary>
		IValueConverter ConverterLLLL { get; }

		/// <summary>Gets the converter of bending moments.</summary>
		IValueConverter BendMomentConverter { get; }

		/// <summary>Gets the converter of forces per length.</summary>
		IValueConverter F_LConverter { get; }
	}
}
