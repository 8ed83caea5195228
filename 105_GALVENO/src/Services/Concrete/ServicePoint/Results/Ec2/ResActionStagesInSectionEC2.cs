namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The action stages of a section checked to EN 1992: its long-term losses and initial state.
	/// </summary>
	public class ResActionStagesInSectionEC2 : ResActionStagesInSection
	{
	}
}
