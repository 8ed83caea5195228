namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The linear elastic stresses of a section over its combinations, one
	/// <see cref="ResLinearStressOneCombi"/> each.
	/// </summary>
	public class ResLinearStress : ResListChecks
	{
	}
}
