using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class EditorProvider
	{
		protected internal static readonly EditorProvider uriHandle;
	}
}
