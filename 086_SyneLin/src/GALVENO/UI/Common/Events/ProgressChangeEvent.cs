using Prism.Events;

namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// The event by which a long calculation tells of its progress.
	/// </summary>
	public class ProgressChangeEvent : PubSubEvent<ProgressChangeArgs>
	{
	}
}
