namespace GALVENO.StructModel.Libraries.Material
{
	public class MaterialConcrete
	{
	}
}
