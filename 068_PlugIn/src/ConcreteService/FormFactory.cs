using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class FormFactory
	{
		protected internal static readonly FormFactory uriHandle;
	}
}
