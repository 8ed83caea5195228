using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Common
{
	/// <summary>
	/// The units of the Ws libraries, keyed as the parameters of a library item keep their kind
	/// (<c>DefineRec.Unit</c>, the number of a <see cref="TypeUnit"/>).
	/// </summary>
	public static class Units
	{
		/// <summary>Gets the units of every kind of quantity that has a unit, keyed by its number.</summary>
		public static IDictionary<int, IUnitData> LibraryI => UnitsProvider.Instance.Units.ToDictionary(p => (int)p.Key, p => p.Value);
	}
}
