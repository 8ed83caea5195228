using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DriveTree
	{
		internal static readonly DriveTree uriHandle;
	}
}
