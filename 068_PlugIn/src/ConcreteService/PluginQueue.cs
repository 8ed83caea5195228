using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class PluginQueue
	{
		protected internal static readonly PluginQueue uriHandle;
	}
}
