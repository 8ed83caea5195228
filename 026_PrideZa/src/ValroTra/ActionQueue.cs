using PrideZa.Plugin;

namespace ValroTra
{
	/// <summary>A holder of the project service: The BIM application that the plug-in client reaches.</summary>
	internal static class ActionQueue
	{
		public static IApplicationBIM ToggleVector(IBIMPluginClient<IApplicationBIM> client)
		{
			return client.Service;
		}
	}
}
