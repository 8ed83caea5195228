using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Loading;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// A construction stage of the model as a prestressed design member goes through it: the stage
	/// and the stage's combinations that the member is checked for.
	/// </summary>
	public interface IDesignMemberConstructionStage : IModelItem
	{
		/// <summary>Gets the model's construction stage.</summary>
		IConstructionStage Stage { get; }

		/// <summary>Gets the combinations of the stage that the member is checked for.</summary>
		IList<ICombiInput> Combinations { get; }

		/// <summary>Marks the stage as changed.</summary>
		void Modify();
	}
}
