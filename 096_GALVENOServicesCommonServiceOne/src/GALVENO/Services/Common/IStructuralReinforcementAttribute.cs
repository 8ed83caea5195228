using CI.DataModel;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// The reinforcement of a check zone or a position on a design member: its reinforcement type
	/// and the reinforced section it is checked with.
	/// </summary>
	public interface IStructuralReinforcementAttribute
	{
		/// <summary>Gets or sets the reinforcement type; null where none is chosen.</summary>
		IReinforcementType ReinforcementType { get; set; }

		/// <summary>Gets or sets the reinforced section; null where none is made yet.</summary>
		IModelItem ReinforcedSection { get; set; }
	}
}
