using System.Collections.Generic;
using GALVENO.Analysis;

namespace GALVENO.Results
{
	/// <summary>
	/// What a section has been through up to a construction stage: its internal force and the
	/// plane of deformation of each tendon bonded in it (by the tendon's id).
	/// </summary>
	public interface ILoadingHistory
	{
		IInternalForce InternalForce { get; }

		IDictionary<int, PlaneOfDeformation> ElasticTendons { get; }
	}
}
