namespace SyneLin.OpenModel.Material
{
	[OpenModelClass("GALVENO.StructModel.Libraries.Material.ECEN.MatReinforcementECEN", "GALVENO.StructModel.Libraries.Material.IMatReinforcement")]
	public class MatReinforcementEc2 : MatReinforcement
	{

	}
}
