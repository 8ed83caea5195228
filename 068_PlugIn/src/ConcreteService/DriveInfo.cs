using System.IO;
using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DriveInfo
	{
		protected internal static readonly DriveInfo uriHandle;
	}
}
