using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DeviceFactory
	{
		internal static readonly DeviceFactory uriHandle;
	}
}
