using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ProcessType
	{
		internal static readonly ProcessType uriHandle;
	}
}
