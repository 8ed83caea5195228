using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class FormList
	{
		internal static readonly FormList uriHandle;
	}
}
