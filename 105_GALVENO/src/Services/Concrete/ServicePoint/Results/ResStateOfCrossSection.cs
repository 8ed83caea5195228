namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The state of a section (cracked or not) over its combinations, one result each.
	/// </summary>
	public class ResStateOfCrossSection : ResListChecks
	{
	}
}
