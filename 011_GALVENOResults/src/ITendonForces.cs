using System.Collections.Generic;
using GALVENO.StructModel.Structure;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace GALVENO.Results
{
	/// <summary>
	/// The forces along the tendons in each construction stage, from the analysis with the
	/// tendons' component forces.
	/// </summary>
	public interface ITendonForces
	{
		/// <summary>The tendon's force along it in the stage; null when none was calculated.</summary>
		IList<ValuePossition> GetTendonForces(ITendon tendon, IConstructionStage stage);
	}
}
