using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class AssistantDesigner
	{
		internal static readonly AssistantDesigner uriHandle;
	}
}
