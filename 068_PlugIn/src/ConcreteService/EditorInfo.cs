using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class EditorInfo
	{
		protected internal static readonly EditorInfo uriHandle;
	}
}
