using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ComponentScope
	{
		protected internal static readonly ComponentScope uriHandle;
	}
}
