using GALVENO.Services.Concrete.ServicePoint;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// A section of a prestressed member checked through its construction stages: its extremes
	/// are the times it is checked at, and its action stages hold the loads of the stages.
	/// </summary>
	public class StagedSection : SectionBase, IStagedSection
	{
		/// <summary>Gets the loads of the section's action stages.</summary>
		public InputLoadsActionStages ActionStages { get; } = new InputLoadsActionStages();
	}
}
