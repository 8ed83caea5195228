namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The stiffnesses of a section in one serviceability combination (SIA 262 4.4.3).
	/// </summary>
	public class ResSLSStiffnessOneCombiSIA : ResSLSStiffnessOneCombi
	{
	}
}
