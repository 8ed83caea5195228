using System.Xml.Serialization;

namespace SyneLin.OpenModel.Material
{
	[XmlInclude(typeof(MatPrestressSteelEc2))]
	[XmlInclude(typeof(MatPrestressSteelSIA))]
	public class MatPrestressSteel : Material
	{

	}
}
