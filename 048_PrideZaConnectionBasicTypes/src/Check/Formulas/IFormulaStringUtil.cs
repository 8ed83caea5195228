using SyneLin.Connections.Data;

namespace PrideZa.ConnectionBasicTypes.Check.Formulas
{
	/// <summary>
	/// Writes the numbers of a check's formulas in the report's units, and gives the signs of those units.
	/// </summary>
	public interface IFormulaStringUtil
	{
		/// <summary>Gets the sign of the unit of forces.</summary>
		string ForceUnitStr { get; }

		/// <summary>Gets the sign of the unit of stresses.</summary>
		string StressUnitStr { get; }

		/// <summary>Gets the sign of the unit of areas.</summary>
		string AreaUnitStr { get; }

		/// <summary>Gets the sign of the unit of moments.</summary>
		string MomentUnitStr { get; }

		/// <summary>Gets the sign of the unit of lengths.</summary>
		string LengthUnitStr { get; }

		/// <summary>Gets the sign of the unit of angles.</summary>
		string AngleUnitStr { get; }

		/// <summary>Gets the sign of the unit of section moduli (length cubed).</summary>
		string Length3UnitStr { get; }

		/// <summary>Gets the sign of the unit of moments of inertia (length to the fourth).</summary>
		string Length4UnitStr { get; }

		/// <summary>
		/// Writes a value given in the base unit in the report's unit of its kind.
		/// </summary>
		string ToStr(double value, ConverterType converterType);

		/// <summary>
		/// Writes a number without a unit, such as a factor of a formula.
		/// </summary>
		string ToStr(double value);

		/// <summary>
		/// Writes a number without a unit; with notRound it keeps all its digits.
		/// </summary>
		string ToStr(double value, bool notRound);
	}
}
