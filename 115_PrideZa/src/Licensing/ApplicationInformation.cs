using Microsoft.Extensions.DependencyInjection;
using PrideZa.Common;
using PrideZa.WindowsTools;

namespace Licensing
{
	/// <summary>
	/// The program's services that the licence services take in: the HTTP handlers, the proxy
	/// settings and the product's version (PrideZa.Common), the credential store and the registry
	/// (PrideZa.WindowsTools).
	/// </summary>
	internal static class ApplicationInformation
	{
		internal static void AddServices(IServiceCollection serviceCollection)
		{
			serviceCollection.AddCommonServices();
			serviceCollection.AddWindowsToolsServices();
		}
	}
}
