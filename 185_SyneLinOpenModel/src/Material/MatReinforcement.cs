using System.Xml.Serialization;

namespace SyneLin.OpenModel.Material
{
	[XmlInclude(typeof(MatReinforcementACI))]
	[XmlInclude(typeof(MatReinforcementEc2))]
	public class MatReinforcement : Material
	{

	}
}
