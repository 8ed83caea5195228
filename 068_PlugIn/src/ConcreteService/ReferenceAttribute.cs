using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ReferenceAttribute
	{
		internal static readonly ReferenceAttribute uriHandle;
	}
}
