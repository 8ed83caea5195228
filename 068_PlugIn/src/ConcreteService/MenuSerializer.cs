using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class MenuSerializer
	{
		internal static readonly MenuSerializer uriHandle;
	}
}
