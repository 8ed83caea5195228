using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class AddinInfo
	{
		internal static readonly AddinInfo uriHandle;
	}
}
