using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class PluginResolver
	{
		protected internal static readonly PluginResolver uriHandle;
	}
}
