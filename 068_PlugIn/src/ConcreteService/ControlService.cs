using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ControlService
	{
		internal static readonly ControlService uriHandle;
	}
}
