namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The check of the shear between the web and the flanges of a section (EN 1992-1-1 6.2.4) over its combinations.
	/// </summary>
	public interface IResULSCheckLateralShearECEN : IResListChecks
	{
	}
}
