using System.Collections.Generic;

namespace GALVENO.Results
{
	/// <summary>
	/// The stresses along a tendon in a construction stage.
	/// </summary>
	public interface ITendonStress
	{
		ITendonStage TendonStage { get; }

		IList<TendonStressPoint> Stresses { get; }
	}
}
