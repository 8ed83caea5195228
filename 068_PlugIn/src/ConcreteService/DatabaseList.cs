using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DatabaseList
	{
		protected internal static readonly DatabaseList uriHandle;
	}
}
