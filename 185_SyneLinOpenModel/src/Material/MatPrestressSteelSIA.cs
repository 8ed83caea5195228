namespace SyneLin.OpenModel.Material
{
	public class MatPrestressSteelSIA : MatPrestressSteel
	{

	}
}
