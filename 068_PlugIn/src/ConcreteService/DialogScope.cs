using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DialogScope
	{
		internal static readonly DialogScope uriHandle;
	}
}
