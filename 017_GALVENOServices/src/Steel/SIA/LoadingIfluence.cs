namespace GALVENO.Services.Steel.SIA
{
	/// <summary>
	/// How the loads of a design group act on its members' stability.
	/// </summary>
	public enum LoadingIfluence
	{
		Optional,
	}
}
