namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>The ductility class of reinforcing steel.</summary>
	public enum ReinfClass
	{
		A,
		B,
		C
	}
}
