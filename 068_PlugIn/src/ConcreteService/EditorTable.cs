using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class EditorTable
	{
		internal static readonly EditorTable uriHandle;
	}
}
