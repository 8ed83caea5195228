using System.Security.Cryptography;
using System.Xml.XPath;

namespace PlugIn.ConcreteService
{
	internal sealed class LineList
	{
		internal static readonly LineList uriHandle;
	}
}
