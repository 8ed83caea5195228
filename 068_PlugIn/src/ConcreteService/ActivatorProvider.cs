using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ActivatorProvider
	{
		protected internal static readonly ActivatorProvider uriHandle;
	}
}
