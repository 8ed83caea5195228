using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class AssistantManager
	{
		internal static readonly AssistantManager uriHandle;
	}
}
