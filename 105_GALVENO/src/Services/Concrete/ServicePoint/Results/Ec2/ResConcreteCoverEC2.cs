namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The check of the concrete cover of a section's reinforcement by EN 1992-1-1 4.4.1.
	/// </summary>
	public class ResConcreteCoverEC2 : ResConcreteCover
	{
	}
}
