using System.Collections.Generic;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// The reinforcement types of a compound check member, by their ids; its check zones' types are
	/// taken from here.
	/// </summary>
	public class ReinfTypeCollectionAttribute
	{
		/// <summary>Gets the reinforcement types by their ids.</summary>
		public IDictionary<int, IReinforcementType> Items { get; } = new Dictionary<int, IReinforcementType>();
	}
}
