namespace SyneLin.OpenModel.Material
{
	[OpenModelClass("GALVENO.StructModel.Libraries.Material.Canadian.MatSteelCAN", "GALVENO.StructModel.Libraries.Material.IMaterial")]
	public class MatSteelCISC : MatSteel
	{

	}
}
