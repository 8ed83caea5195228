using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class GroupAttribute
	{
		protected internal static readonly GroupAttribute uriHandle;
	}
}
