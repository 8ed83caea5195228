using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ControlFactory
	{
		internal static readonly ControlFactory uriHandle;
	}
}
