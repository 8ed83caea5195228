using System.Xml.Serialization;

namespace SyneLin.OpenModel.Geometry3D
{
	[XmlInclude(typeof(CoordSystemByPoint))]
	[XmlInclude(typeof(CoordSystemByVector))]
	[XmlInclude(typeof(CoordSystemByZup))]
	public abstract class CoordSystem
	{

	}
}
