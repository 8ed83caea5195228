using SyneLin.WsBase;
using Unity;

namespace DetailsModeler
{
	/// <summary>
	/// The delegate holder that gives the shared application data's container (made by
	/// <see cref="InstanceHolder068"/>).
	/// </summary>
	internal static class InstanceHolder1112
	{
		internal static IUnityContainer Invoke()
		{
			return SharedAppData.Container;
		}
	}
}
