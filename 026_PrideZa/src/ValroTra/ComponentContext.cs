using Prism.Events;

namespace ValroTra
{
	/// <summary>A holder of the project service: Publishes a text event (the window's title, the loaded project).</summary>
	internal static class ComponentContext
	{
		public static void ToggleVector(PubSubEvent<string> textEvent, string text)
		{
			textEvent.Publish(text);
		}
	}
}
