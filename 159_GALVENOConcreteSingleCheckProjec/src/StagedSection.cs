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

		/// <summary>Copies the action stages' settings and loads into the target (another section's action stages).</summary>
		public void CopyLoadsToObject(InputLoadsActionStages target)
		{
			target.InitialDetermination = this.ActionStages.InitialDetermination;
			target.PrestressInputType = this.ActionStages.PrestressInputType;
			target.CssEffectType = this.ActionStages.CssEffectType;
			target.ReinfInitialType = this.ActionStages.ReinfInitialType;
			target.PermanentLoad.Clear();
			target.PermanentLoad.AddRange(this.ActionStages.PermanentLoad);
			target.PrestressLoad.Clear();
			target.PrestressLoad.AddRange(this.ActionStages.PrestressLoad);
			target.TendonStress.Clear();
			target.TendonStress.AddRange(this.ActionStages.TendonStress);
			target.ConcreteForces.Clear();
			target.ConcreteForces.AddRange(this.ActionStages.ConcreteForces);
			target.ReinforcementForces.Clear();
			target.ReinforcementForces.AddRange(this.ActionStages.ReinforcementForces);
		}
	}
}
