using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class SolutionDictionary
	{
		protected internal static readonly SolutionDictionary uriHandle;
	}
}
