/*
 * Prism pub-sub event whose payload bundles a directory, a project name and an OriginType value
 * for its subscribers.
 */
using PrideZa.Structure.AppAutomation.Common;
using Prism.Events;

namespace PrideZa.Events
{
	internal sealed class SetProjectNameEvent : PubSubEvent<SetProjectNamePayload>
	{
	}
	internal sealed class SetProjectNamePayload
	{
		public string Directory { get; set; }

		public string ProjectName { get; set; }

		public OriginType Origin { get; set; }
	}
}
