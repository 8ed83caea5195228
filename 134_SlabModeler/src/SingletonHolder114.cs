using SyneLin.WsBase;
using Unity;

namespace SlabModeler
{
	/// <summary>
	/// The delegate holder that gives the shared application data's container (made by
	/// <see cref="AppConfiguration.Initialize"/>).
	/// </summary>
	internal static class SingletonHolder114
	{
		internal static IUnityContainer Container()
		{
			return SharedAppData.Container;
		}
	}
}
