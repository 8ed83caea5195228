namespace SyneLin.OpenModel.Material
{
	[OpenModelClass("GALVENO.StructModel.Libraries.Material.American.MatSteelASTM", "GALVENO.StructModel.Libraries.Material.IMaterial")]
	public class MatSteelAISC : MatSteel
	{

	}
}
