using System.Windows.Data;

namespace SyneLin.Common
{
	/// <summary>
	/// One kind of quantity as the Ws editors show it: the unit chosen for it, and the converter that writes a
	/// value in the base unit (m, N, Pa, rad) as text in that unit and reads such text back.
	/// </summary>
	public interface IUnitData
	{
		/// <summary>Gets the kind of quantity.</summary>
		TypeUnit Type { get; }

		/// <summary>Gets the converter: base unit to the text in the unit chosen, and back.</summary>
		IValueConverter Converter { get; }

		/// <summary>Gets the sign of the unit chosen ("mm", "kN").</summary>
		string ShortCut { get; }

		/// <summary>Gets the sign of the unit chosen, as the headers write it.</summary>
		string UnitName { get; }

		/// <summary>Gets the size of the unit chosen in base units (0.001 for mm): a value in the base unit divided by it is the value shown.</summary>
		double ScaleCoeff { get; }

		/// <summary>Gets how many of the unit chosen make one base unit (1000 for mm).</summary>
		double Koef { get; }
	}
}
