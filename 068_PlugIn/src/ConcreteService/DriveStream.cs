using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DriveStream
	{
		protected internal static readonly DriveStream uriHandle;
	}
}
