using System;
using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	/// <summary>
	/// Flag bits may be combined with bitwise OR. Each value is a distinct power of two.
	/// </summary>
	[Flags]
	internal enum PackageTree : uint
	{
		UseIe4TrustFlag = 1U,
		NoIe4ChainFlag = 2U,
		NoPolicyUsageFlag = 4U,
		/// <summary>
		/// The revocation flags are separate bits, so setting more than one at once is not
		/// prevented here.
		/// </summary>
		RevocationCheckNone = 16U,
		RevocationCheckEndCert = 32U,
		RevocationCheckChain = 64U,
		RevocationCheckChainExcludeRoot = 128U,
		SaferFlag = 256U,
		HashOnlyFlag = 512U,
		UseDefaultOsverCheck = 1024U,
		LifetimeSigningFlag = 2048U,
		CacheOnlyUrlRetrieval = 4096U,
		DisableMD2andMD4 = 8192U
	}
}
