using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class AssistantSettings
	{
		protected internal static readonly AssistantSettings uriHandle;
	}
}
