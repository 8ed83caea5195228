namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>The surface of a reinforcing bar.</summary>
	public enum ReinfBarSurface
	{
		Smooth,
		Ribbed
	}
}
