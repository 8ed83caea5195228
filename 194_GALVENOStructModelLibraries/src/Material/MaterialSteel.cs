namespace GALVENO.StructModel.Libraries.Material
{
	public class MaterialSteel
	{
	}
}
