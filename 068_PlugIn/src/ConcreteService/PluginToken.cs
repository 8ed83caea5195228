using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class PluginToken
	{
		internal static readonly PluginToken uriHandle;
	}
}
