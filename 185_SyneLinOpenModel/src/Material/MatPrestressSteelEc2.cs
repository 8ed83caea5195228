namespace SyneLin.OpenModel.Material
{
	[OpenModelClass("GALVENO.StructModel.Libraries.Material.ECEN.MatPrestressSteelECEN", "GALVENO.StructModel.Libraries.Material.IMatPrestressSteel")]
	public class MatPrestressSteelEc2 : MatPrestressSteel
	{

	}
}
