using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DomainEditor
	{
		protected internal static readonly DomainEditor uriHandle;
	}
}
