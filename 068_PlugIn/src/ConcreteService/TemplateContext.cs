using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class TemplateContext
	{
		internal static readonly TemplateContext uriHandle;
	}
}
