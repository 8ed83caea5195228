namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The detailing check of a section in its ULS combinations (SIA 262 5): one result per combination.
	/// </summary>
	public class ResULSDetailingSIA : ResListChecks, IResULSDetailingSIA
	{
	}
}
