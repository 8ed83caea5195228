using System.Xml.Serialization;

namespace SyneLin.OpenModel.Material
{
	[XmlInclude(typeof(MatPrestressSteelEc2))]
	[XmlInclude(typeof(MatPrestressSteelSIA))]
	[OpenModelClass("GALVENO.StructModel.Libraries.Material.MaterialPrestressSteel", "GALVENO.StructModel.Libraries.Material.IMatPrestressSteel")]
	public class MatPrestressSteel : Material
	{

	}
}
