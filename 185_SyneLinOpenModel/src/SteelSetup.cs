using System.Xml.Serialization;

namespace SyneLin.OpenModel
{
	[XmlInclude(typeof(SteelSetupECEN))]
	[XmlInclude(typeof(SteelSetupAISC))]
	public class SteelSetup : OpenElementId
	{

	}
}
