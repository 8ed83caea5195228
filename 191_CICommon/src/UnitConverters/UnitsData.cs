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
	}
}
