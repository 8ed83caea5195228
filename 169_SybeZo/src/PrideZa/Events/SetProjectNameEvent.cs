using PrideZa.PluginsData;
using Prism.Events;

namespace PrideZa.Events
{
	/// <summary>
	/// Represents data required to set active project name.
	/// </summary>
	internal sealed class SetProjectNamePayload
	{
		public string Directory { get; set; }

		public string ProjectName { get; set; }

		/// <summary>
		/// Tells subscribers where the request to set the project name came from.
		/// </summary>
		public OriginType Origin { get; set; }
	}

	/// <summary>
	/// Contains structure to set active project name.
	/// </summary>
	internal sealed class SetProjectNameEvent : PubSubEvent<SetProjectNamePayload>
	{
	}
}
