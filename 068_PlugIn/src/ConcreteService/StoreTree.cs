using System.Security.Cryptography;
using System.Xml.Serialization;

namespace PlugIn.ConcreteService
{
	internal sealed class StoreTree
	{
		protected internal static readonly StoreTree uriHandle;
	}
}
