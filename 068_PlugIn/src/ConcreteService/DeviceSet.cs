using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DeviceSet
	{
		protected internal static readonly DeviceSet uriHandle;
	}
}
