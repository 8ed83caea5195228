namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The reinforcement designed for a section checked to EN 1992: one <see cref="ResDesignReinforcementOneCombi"/> per combination.
	/// </summary>
	public class ResDesignReinforcementEC2 : ResListChecks
	{
	}
}
