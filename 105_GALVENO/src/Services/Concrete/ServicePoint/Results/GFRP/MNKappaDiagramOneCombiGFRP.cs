namespace GALVENO.Services.Concrete.ServicePoint.Results.GFRP
{
	/// <summary>
	/// The M-N-kappa diagram of a section reinforced with GFRP bars in one combination.
	/// </summary>
	public class MNKappaDiagramOneCombiGFRP : ResOneCombiBase
	{
	}
}
