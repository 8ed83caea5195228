namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The response of a section to the ultimate forces of one combination.
	/// </summary>
	public class ResULSCheckResponseOneCombi : ResOneCombiBase, IResULSCheckResponseOneCombi
	{
	}
}
