using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class SolutionInfo
	{
		internal static readonly SolutionInfo uriHandle;
	}
}
