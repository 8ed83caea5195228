namespace SyneLin.OpenModel.Material
{
	public class MatReinforcementEc2 : MatReinforcement
	{

	}
}
