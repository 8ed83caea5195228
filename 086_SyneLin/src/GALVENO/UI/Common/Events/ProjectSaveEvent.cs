using Prism.Events;

namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// The project was saved (051's member module publishes it after its save; its automation service
	/// tells the program that started it).
	/// </summary>
	public class ProjectSaveEvent : PubSubEvent
	{
	}
}
