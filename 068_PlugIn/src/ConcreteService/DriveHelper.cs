using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DriveHelper
	{
		internal static readonly DriveHelper uriHandle;
	}
}
