namespace SyneLin.OpenModel.Material
{
	[OpenModelClass("GALVENO.StructModel.Libraries.Material.SIA.MatPrestressSteelSIA", "GALVENO.StructModel.Libraries.Material.IMatPrestressSteel")]
	public class MatPrestressSteelSIA : MatPrestressSteel
	{

	}
}
