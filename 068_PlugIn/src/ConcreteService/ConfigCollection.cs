using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ConfigCollection
	{
		protected internal static readonly ConfigCollection uriHandle;
	}
}
