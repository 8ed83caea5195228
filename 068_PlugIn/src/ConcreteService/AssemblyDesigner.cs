using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class AssemblyDesigner
	{
		protected internal static readonly AssemblyDesigner uriHandle;
	}
}
