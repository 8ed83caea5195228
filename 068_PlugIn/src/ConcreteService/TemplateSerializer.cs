using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class TemplateSerializer
	{
		protected internal static readonly TemplateSerializer uriHandle;
	}
}
