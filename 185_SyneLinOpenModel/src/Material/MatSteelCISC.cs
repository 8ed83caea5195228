namespace SyneLin.OpenModel.Material
{
	public class MatSteelCISC : MatSteel
	{

	}
}
