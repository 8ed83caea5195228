/*
 * Prism aggregator event whose subscribers receive a ProjectEventArgs payload; it adds no members.
 */
using Prism.Events;

namespace GALVENO.MainApplicationProject
{
	public class SaveProjectEvent : PubSubEvent<ProjectEventArgs>
	{
	}
}
