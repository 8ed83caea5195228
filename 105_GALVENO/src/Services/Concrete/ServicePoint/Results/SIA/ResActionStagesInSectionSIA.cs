namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The results of a section over its time axis (SIA 262): its long term losses and its initial state, shown together.
	/// </summary>
	public class ResActionStagesInSectionSIA : ResActionStagesInSection
	{
	}
}
