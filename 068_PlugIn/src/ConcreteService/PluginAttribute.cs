using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class PluginAttribute
	{
		protected internal static readonly PluginAttribute uriHandle;
	}
}
