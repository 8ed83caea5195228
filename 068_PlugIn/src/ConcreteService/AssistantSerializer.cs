using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class AssistantSerializer
	{
		protected internal static readonly AssistantSerializer uriHandle;
	}
}
