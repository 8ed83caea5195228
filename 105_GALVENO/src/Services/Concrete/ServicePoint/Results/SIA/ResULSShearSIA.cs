namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The shear check of a section in its ULS combinations (SIA 262 4.3.3): one result per combination.
	/// </summary>
	public class ResULSShearSIA : ResListChecks, IResULSShearSIA
	{
	}
}
