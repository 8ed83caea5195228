using System;
using System.Collections.Generic;

namespace CI.Common.UnitConverters
{
	/// <summary>
	/// The units of every kind of quantity, in the order of <see cref="UnitsEnum"/>.
	/// </summary>
	public class UnitsData
	{
		/// <summary>Initializes a new instance of the <see cref="UnitsData"/> class.</summary>
		public UnitsData(IList<IUnitsDataItem> data)
		{
			this.Data = data;
		}

		/// <summary>Gets the units of every kind of quantity, indexed by <see cref="UnitsEnum"/>.</summary>
		public IList<IUnitsDataItem> Data { get; }

		/// <summary>Shows each kind of quantity in the unit and with the decimals that the setting chose.</summary>
		public void AplyUnitsSetting(IUnitSetting setting)
		{
			if (!(setting is UnitsSetting choice))
			{
				return;
			}

			foreach (var item in this.Data)
			{
				if (choice.Units.TryGetValue(item.Key, out int index))
				{
					item.SelectedUnit = item.Units[System.Math.Max(0, System.Math.Min(index, item.Units.Count - 1))];
				}

				if (choice.Decimals.TryGetValue(item.Key, out int decimals))
				{
					item.Decimals = decimals;
				}
			}
		}
	}
}
