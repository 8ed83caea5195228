using System.Xml.Serialization;

namespace SyneLin.OpenModel
{
	[XmlInclude(typeof(SteelSetupECEN))]
	public class SteelSetup : OpenElementId
	{

	}
}
