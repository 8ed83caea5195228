using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class OptionsEditor
	{
		internal static readonly OptionsEditor uriHandle;
	}
}
