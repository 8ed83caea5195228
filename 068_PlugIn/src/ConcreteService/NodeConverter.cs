using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	/// <summary>
	/// Zero checks no chain, and one checks the whole chain.
	/// </summary>
	internal enum NodeConverter : uint
	{
		None = 0U,
		WholeChain = 1U
	}
}
