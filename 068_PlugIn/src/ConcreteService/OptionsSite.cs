using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class OptionsSite
	{
		protected internal static readonly OptionsSite uriHandle;
	}
}
