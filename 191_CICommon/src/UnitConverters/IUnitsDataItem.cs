using System.Collections.Generic;

namespace CI.Common.UnitConverters
{
	/// <summary>
	/// The units that one kind of quantity can be shown in, the one chosen, and its decimals.
	/// </summary>
	public interface IUnitsDataItem
	{
		/// <summary>Gets the kind of quantity.</summary>
		UnitsEnum Key { get; }

		/// <summary>Gets the units to choose from.</summary>
		IList<Unit> Units { get; }

		/// <summary>Gets or sets the unit chosen.</summary>
		Unit SelectedUnit { get; set; }

		/// <summary>Gets the sign of the unit chosen, as a value's range message writes it.</summary>
		string LabelShort { get; }

		/// <summary>Gets or sets the number of decimals shown.</summary>
		int Decimals { get; set; }

		/// <summary>Gets how a value is written in the unit chosen.</summary>
		UnitFormat Format { get; }
	}
}
