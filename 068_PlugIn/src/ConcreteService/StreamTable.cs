using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class StreamTable
	{
		protected internal static readonly StreamTable uriHandle;
	}
}
