using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ActivityFactory
	{
		internal static readonly ActivityFactory uriHandle;
	}
}
