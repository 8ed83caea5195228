namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>The product form of reinforcing steel.</summary>
	public enum ReinfType
	{
		Bars,
		Roll,
		Mesh,
		Skeleton,
		B500
	}
}
