using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class BuilderDesigner
	{
		internal static readonly BuilderDesigner uriHandle;
	}
}
