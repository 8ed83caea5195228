using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class MethodDesigner
	{
		protected internal static readonly MethodDesigner uriHandle;
	}
}
