using System.Windows;
using SyneLin.WsBase;

namespace SlabModeler
{
	/// <summary>
	/// The slab modeler's start of the shared application data (its container and dispatchers), the
	/// delegate holder that <see cref="ShearAppDataInitializer.Run"/> calls first.
	/// </summary>
	internal static class AppConfiguration
	{
		internal static void Initialize(Application app, int winInPool)
		{
			SharedAppData.Create(app, winInPool);
		}
	}
}
