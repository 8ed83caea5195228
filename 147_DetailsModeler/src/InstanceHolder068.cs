using System.Windows;
using SyneLin.WsBase;

namespace DetailsModeler
{
	/// <summary>
	/// The delegate holder that starts the shared application data (its container and dispatchers),
	/// the first step of <see cref="ShearAppDataInitializer.Run"/>.
	/// </summary>
	internal static class InstanceHolder068
	{
		internal static void Invoke(Application app, int winInPool)
		{
			SharedAppData.Create(app, winInPool);
		}
	}
}
