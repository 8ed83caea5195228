using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class OutlineDesigner
	{
		protected internal static readonly OutlineDesigner uriHandle;
	}
}
