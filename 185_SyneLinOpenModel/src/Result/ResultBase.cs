using System.Xml.Serialization;

namespace SyneLin.OpenModel.Result
{
	[XmlInclude(typeof(ResultOfInternalForces))]
	[XmlInclude(typeof(ResultOnSection))]
	public abstract class ResultBase
	{

	}
}
