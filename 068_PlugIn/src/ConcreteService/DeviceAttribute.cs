using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DeviceAttribute
	{
		internal static readonly DeviceAttribute uriHandle;
	}
}
