using System.Xml.Serialization;

namespace SyneLin.OpenModel.Material
{
	[XmlInclude(typeof(MatReinforcementACI))]
	[XmlInclude(typeof(MatReinforcementEc2))]
	[OpenModelClass("GALVENO.StructModel.Libraries.Material.MaterialReinforcement", "GALVENO.StructModel.Libraries.Material.IMatReinforcement")]
	public class MatReinforcement : Material
	{

	}
}
