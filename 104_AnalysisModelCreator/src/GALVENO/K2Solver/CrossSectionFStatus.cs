namespace GALVENO.K2Solver
{
	/// <summary>
	/// The status that the native cross-section solver (CrossSectionF64.dll) reports; -1 when it set none.
	/// </summary>
	public enum CrossSectionFStatus
	{
		NotRun = -1,
		Ok = 0,
	}
}
