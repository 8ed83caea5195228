namespace GALVENO.Services.Setup.Concrete
{
	/// <summary>
	/// The concrete code setup of a project: the code's coefficients and limits.
	/// </summary>
	public interface IConcSetup
	{
	}
}
