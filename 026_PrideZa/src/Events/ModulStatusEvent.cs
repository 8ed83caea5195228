/*
 * Prism pub-sub event that delivers an IModule instance to its subscribers.
 */
using PrideZa.AppAutomation;
using Prism.Events;

namespace PrideZa.Events
{
	internal sealed class ModulStatusEvent : PubSubEvent<IModule>
	{
	}
}
