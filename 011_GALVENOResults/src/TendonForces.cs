using System;
using System.Collections.Generic;
using GALVENO.StructModel.Structure;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace GALVENO.Results
{
	/// <summary>
	/// The forces along the tendons by tendon and construction stage, as the analysis with the
	/// tendons' component forces hands them over.
	/// </summary>
	public class TendonForces : ITendonForces
	{
		private readonly IDictionary<Tuple<int, int>, IList<ValuePossition>> forces = new Dictionary<Tuple<int, int>, IList<ValuePossition>>();

		/// <summary>Keeps the tendon's force along it in the stage, in place of any kept before.</summary>
		public void SetTendonForces(ITendon tendon, IConstructionStage stage, IList<ValuePossition> values)
		{
			this.forces[Tuple.Create(tendon.Id, stage.Id)] = values;
		}

		public IList<ValuePossition> GetTendonForces(ITendon tendon, IConstructionStage stage)
		{
			if (tendon == null || stage == null)
			{
				return null;
			}

			return this.forces.TryGetValue(Tuple.Create(tendon.Id, stage.Id), out var values) ? values : null;
		}
	}
}
