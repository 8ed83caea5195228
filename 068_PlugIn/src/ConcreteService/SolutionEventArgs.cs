using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class SolutionEventArgs
	{
		protected internal static readonly SolutionEventArgs uriHandle;
	}
}
