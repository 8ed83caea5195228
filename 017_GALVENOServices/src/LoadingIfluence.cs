namespace GALVENO.Services
{
	/// <summary>
	/// How the loads of a design group act on its members' stability (the SIA design options, the design group and the lateral-torsional buckling data read it).
	/// </summary>
	public enum LoadingIfluence
	{
		Optional,
	}
}
