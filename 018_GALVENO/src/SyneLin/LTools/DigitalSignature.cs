/*
 * Declares uint enums whose values match the WinVerifyTrust WINTRUST_DATA fields: union choice,
 * state action, UI choice, UI context, revocation checks and provider flags. The uint base matches
 * the native DWORD fields, so the values pass through unchanged.
 */
using System;

namespace SyneLin.LTools
{
    internal enum DigitalSignatureVerificationChoice : uint
    {
        File = 1,
        Catalog = 2,
        Blob = 3,
        Signer = 4,
        Certificate = 5
    }

    /// <summary>
    /// A Verify call that keeps a state handle needs a later call with Close to release it.
    /// </summary>
    internal enum DigitalSignatureVerificationStateAction : uint
    {
        Ignore = 0,
        Verify = 1,
        Close = 2,
        AutoCache = 3,
        AutoCacheFlush = 4
    }

    internal enum DigitalSignatureVerificationUIChoice : uint
    {
        All = 1,
        None = 2,
        NoBad = 3,
        NoGood = 4
    }

    internal enum DigitalSignatureVerificationUIContext : uint
    {
        Execute = 0,
        Install = 1
    }

    internal enum DigitalSignatureVerificationRevocationChecks : uint
    {
        None = 0,
        WholeChain = 1
    }

    /// <summary>
    /// These flags combine. Example: RevocationCheckChain | CacheOnlyUrlRetrieval gives 0x40 |
    /// 0x1000 = 0x1040.
    /// </summary>
    [Flags]
    internal enum DigitalSignatureVerificationProvFlags : uint
    {
        UseIe4TrustFlag = 0x00000001,
        NoIe4ChainFlag = 0x00000002,
        NoPolicyUsageFlag = 0x00000004,
        RevocationCheckNone = 0x00000010,
        RevocationCheckEndCert = 0x00000020,
        RevocationCheckChain = 0x00000040,
        RevocationCheckChainExcludeRoot = 0x00000080,
        SaferFlag = 0x00000100,
        HashOnlyFlag = 0x00000200,
        UseDefaultOsverCheck = 0x00000400,
        LifetimeSigningFlag = 0x00000800,
        CacheOnlyUrlRetrieval = 0x00001000,
        DisableMD2andMD4 = 0x00002000
    }
}
