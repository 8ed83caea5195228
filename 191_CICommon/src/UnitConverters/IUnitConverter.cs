using System.Windows.Data;

namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value in the SI base unit into the unit chosen for its kind of quantity, and back.
	/// </summary>
	public interface IUnitConverter : IValueConverter
	{
		/// <summary>Gets the kind of quantity.</summary>
		UnitsEnum Key { get; }
	}
}
