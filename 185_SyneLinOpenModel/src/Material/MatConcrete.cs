using System.Xml.Serialization;

namespace SyneLin.OpenModel.Material
{
	[XmlInclude(typeof(MatConcreteACI))]
	[XmlInclude(typeof(MatConcreteAUS))]
	[XmlInclude(typeof(MatConcreteCAN))]
	[XmlInclude(typeof(MatConcreteCHN))]
	[XmlInclude(typeof(MatConcreteEc2))]
	[XmlInclude(typeof(MatConcreteHKG))]
	[XmlInclude(typeof(MatConcreteIND))]
	[XmlInclude(typeof(MatConcreteRUS))]
	[XmlInclude(typeof(MatConcreteSIA))]
	[OpenModelClass("GALVENO.StructModel.Libraries.Material.MaterialConcrete", "GALVENO.StructModel.Libraries.Material.IMaterial")]
	public class MatConcrete : Material
	{

	}
}
