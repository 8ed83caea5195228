using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	/// <summary>
	/// Numbering starts at one, not zero.
	/// </summary>
	internal enum OptionsToken : uint
	{
		All = 1U,
		None = 2U,
		NoBad = 3U,
		NoGood = 4U
	}
}
