using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class OptionsCollection
	{
		protected internal static readonly OptionsCollection uriHandle;
	}
}
