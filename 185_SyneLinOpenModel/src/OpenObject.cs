using System.Xml.Serialization;

namespace SyneLin.OpenModel
{
	/// <summary>
	/// Base of every object of the open model. The messages' objects (<see cref="Message.OpenMessage.OpenObject1"/>)
	/// are of this type, so the XML of a message list names every kind it may hold.
	/// </summary>
	[XmlInclude(typeof(OpenElementId))]
	public class OpenObject
	{
	}
}
