using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DeviceResolver
	{
		internal static readonly DeviceResolver uriHandle;
	}
}
