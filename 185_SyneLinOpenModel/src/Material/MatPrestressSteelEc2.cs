namespace SyneLin.OpenModel.Material
{
	public class MatPrestressSteelEc2 : MatPrestressSteel
	{

	}
}
