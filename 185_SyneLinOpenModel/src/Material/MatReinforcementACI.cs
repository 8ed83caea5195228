namespace SyneLin.OpenModel.Material
{
	public class MatReinforcementACI : MatReinforcement
	{

	}
}
