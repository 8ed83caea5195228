using System.Collections.Generic;

namespace SyneLin.Common
{
	/// <summary>
	/// Gives the editors of the Ws applications the units that each kind of quantity is shown in.
	/// </summary>
	public interface IUnitsProvider
	{
		/// <summary>Gets the units of every kind of quantity that has a unit.</summary>
		IDictionary<TypeUnit, IUnitData> Units { get; }

		/// <summary>Returns the units of every kind of quantity that has a unit.</summary>
		IDictionary<TypeUnit, IUnitData> Get();
	}
}
