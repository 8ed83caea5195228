namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The response of a section to the design forces of one ULS combination under EN 1992-1-1
	/// (6.1), by which the window tells the EC2 response from the other checks' combinations.
	/// </summary>
	public interface IResULSResponseOneCombiEC2 : IResULSCheckResponseOneCombi
	{
	}
}
