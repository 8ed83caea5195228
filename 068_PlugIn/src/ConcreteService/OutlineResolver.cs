using System.Security.Cryptography;
using System.Xml.XPath;

namespace PlugIn.ConcreteService
{
	internal sealed class OutlineResolver
	{
		protected internal static readonly OutlineResolver uriHandle;
	}
}
