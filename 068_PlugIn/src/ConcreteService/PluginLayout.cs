using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class PluginLayout
	{
		internal static readonly PluginLayout uriHandle;
	}
}
