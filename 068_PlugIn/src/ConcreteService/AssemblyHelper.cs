using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class AssemblyHelper
	{
		protected internal static readonly AssemblyHelper uriHandle;
	}
}
