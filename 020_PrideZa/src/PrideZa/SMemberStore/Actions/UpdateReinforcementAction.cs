using App.Actions;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberStore.Services;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// A reinforced design member's 3D reinforcement to update in the storage, through the
	/// substructure service that does it (020's ReducerRegistry hands both to ReinforcementReducer).
	/// </summary>
	public sealed class UpdateReinforcementAction : ReinforcementActionCore, IAction
	{
		public UpdateReinforcementAction(ISubStructureService target, IReinforcedDesignMember reinforcement)
		{
			Target = target;
			Reinforcement = reinforcement;
		}

		public ISubStructureService Target { get; }

		public IReinforcedDesignMember Reinforcement { get; }
	}
}
