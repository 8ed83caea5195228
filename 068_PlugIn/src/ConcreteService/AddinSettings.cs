using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class AddinSettings
	{
		internal static readonly AddinSettings uriHandle;
	}
}
