using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class FunctionEventArgs
	{
		internal static readonly FunctionEventArgs uriHandle;
	}
}
