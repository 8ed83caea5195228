namespace PrideZa.SMemberStore.States
{
	/// <summary>
	/// Analysis that the concrete calculation of a member runs: linear (LA), materially
	/// non-linear (MNA), geometrically and materially non-linear (GMNA, GMNIA with
	/// imperfections), linear buckling (LBA), or the compatible stress field method (CSFM2D,
	/// CSFM3D), which is handed to another program.
	/// </summary>
	public enum ConcreteAnalysisType
	{
		LA,
		MNA,
		GMNA,
		LBA,
		GMNIA,
		CSFM2D,
		CSFM3D
	}
}
