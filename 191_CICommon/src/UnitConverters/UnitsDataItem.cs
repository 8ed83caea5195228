using System.Collections.Generic;

namespace CI.Common.UnitConverters
{
	/// <summary>
	/// The units that one kind of quantity can be shown in, the one chosen, and its decimals.
	/// </summary>
	public class UnitsDataItem : IUnitsDataItem
	{
		/// <summary>Initializes a new instance of the <see cref="UnitsDataItem"/> class; the first unit is chosen.</summary>
		public UnitsDataItem(UnitsEnum key, int decimals, params Unit[] units)
		{
			this.Key = key;
			this.Decimals = decimals;
			this.Units = units;
			this.SelectedUnit = units[0];
		}

		/// <inheritdoc/>
		public UnitsEnum Key { get; }

		/// <inheritdoc/>
		public IList<Unit> Units { get; }

		/// <inheritdoc/>
		public Unit SelectedUnit { get; set; }

		/// <inheritdoc/>
		public string LabelShort => this.SelectedUnit.Sign;

		/// <inheritdoc/>
		public int Decimals { get; set; }

		/// <inheritdoc/>
		public UnitFormat Format => this.SelectedUnit.Format;
	}
}
