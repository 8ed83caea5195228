using System.Xml.Serialization;

namespace SyneLin.OpenModel
{
	/// <summary>
	/// Base of every object of the open model. The messages' objects (<see cref="Message.OpenMessage.OpenObject1"/>)
	/// are of this type, so the XML of a message list names every kind it may hold; so is a project's
	/// design method (<see cref="ProjectData.DesignMethod"/>, a <see cref="ProjectDataEc"/>).
	/// </summary>
	[XmlInclude(typeof(OpenElementId))]
	[XmlInclude(typeof(ProjectDataEc))]
	public class OpenObject
	{
	}
}
