using Prism.Events;

namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// Tells that a project was loaded, with its name.
	/// </summary>
	public class ProjectLoadEvent : PubSubEvent<string>
	{
	}
}
