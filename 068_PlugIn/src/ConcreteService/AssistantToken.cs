using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class AssistantToken
	{
		protected internal static readonly AssistantToken uriHandle;
	}
}
