using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DriveSet
	{
		protected internal static readonly DriveSet uriHandle;
	}
}
