namespace GALVENO.Services.Common
{
	/// <summary>
	/// A reinforcement type along a 1D member: the cross-sections at the start and at the end of
	/// the part it reinforces.
	/// </summary>
	public interface IReinforcementType1D : IReinforcementType
	{
		/// <summary>Gets or sets the id of the cross-section at the start.</summary>
		int BeginCrossSectionId { get; set; }

		/// <summary>Gets or sets the id of the cross-section at the end.</summary>
		int EndCrossSectionId { get; set; }
	}
}
