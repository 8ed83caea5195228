using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class MethodSet
	{
		protected internal static readonly MethodSet uriHandle;
	}
}
