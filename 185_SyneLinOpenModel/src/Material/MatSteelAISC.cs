namespace SyneLin.OpenModel.Material
{
	public class MatSteelAISC : MatSteel
	{

	}
}
