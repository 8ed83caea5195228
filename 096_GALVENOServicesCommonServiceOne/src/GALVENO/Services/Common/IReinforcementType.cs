using CI.DataModel;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// A reinforcement type of a design member: a named reinforcement that the member's check
	/// zones share, and the reinforced section it stands for.
	/// </summary>
	public interface IReinforcementType : IModelItem
	{
		/// <summary>
		/// Gets or sets the id of the reinforced section the type stands for; -1 where it has none.
		/// </summary>
		int ReinforcementCrossSectionId { get; set; }

		/// <summary>
		/// Gets or sets the same id under the name the model creator reads; an implementation keeps both in one field.
		/// </summary>
		int ReinforcedSectionId { get; set; }
	}
}
