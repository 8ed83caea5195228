using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ActivatorContext
	{
		protected internal static readonly ActivatorContext uriHandle;
	}
}
