using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class EditorResolver
	{
		protected internal static readonly EditorResolver uriHandle;
	}
}
