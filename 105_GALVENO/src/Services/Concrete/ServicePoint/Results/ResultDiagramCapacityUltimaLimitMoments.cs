namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// A point of a section's interaction diagram at one normal force: Fu holds the normal force
	/// with the two ultimate moments of the diagram's plane (Mu1 as My, Mu2 as Mz), Fu1 and Fu2 the
	/// components of the resisting moments of the one side and of the other.
	/// </summary>
	public class ResultDiagramCapacityUltimaLimitMoments : ResultDiagramCapacityOneCombi
	{
	}
}
