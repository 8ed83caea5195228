using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ReferenceManager
	{
		internal static readonly ReferenceManager uriHandle;
	}
}
