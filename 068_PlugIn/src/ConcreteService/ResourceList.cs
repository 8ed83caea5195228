using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ResourceList
	{
		internal static readonly ResourceList uriHandle;
	}
}
