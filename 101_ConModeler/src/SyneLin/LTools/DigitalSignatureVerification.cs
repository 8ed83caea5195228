/*
 * Defines uint-backed enums whose values match constants of the Windows WinVerifyTrust API: the
 * object kind, provider flags, revocation checks, state actions, UI choice, UI context and result
 * codes. The uint backing matches the API's DWORD fields, so values cast directly into interop
 * structures.
 */
using System;

namespace SyneLin.LTools
{
    internal enum DigitalSignatureVerificationChoice : uint
    {
        File = 1u,
        Catalog = 2u,
        Blob = 3u,
        Signer = 4u,
        Certificate = 5u,
    }

    /// <summary>
    /// Members are separate bits; for example, RevocationCheckChainExcludeRoot |
    /// CacheOnlyUrlRetrieval gives 0x80 | 0x1000 = 0x1080, and ToString lists both names.
    /// </summary>
    [Flags]
    internal enum DigitalSignatureVerificationProvFlags : uint
    {
        UseIe4TrustFlag = 0x1u,
        NoIe4ChainFlag = 0x2u,
        NoPolicyUsageFlag = 0x4u,
        RevocationCheckNone = 0x10u,
        RevocationCheckEndCert = 0x20u,
        RevocationCheckChain = 0x40u,
        RevocationCheckChainExcludeRoot = 0x80u,
        SaferFlag = 0x100u,
        HashOnlyFlag = 0x200u,
        UseDefaultOsverCheck = 0x400u,
        LifetimeSigningFlag = 0x800u,
        CacheOnlyUrlRetrieval = 0x1000u,
        DisableMD2andMD4 = 0x2000u,
    }

    internal enum DigitalSignatureVerificationRevocationChecks : uint
    {
        None = 0u,
        WholeChain = 1u,
    }

    internal enum DigitalSignatureVerificationStateAction : uint
    {
        Ignore = 0u,
        Verify = 1u,
        Close = 2u,
        AutoCache = 3u,
        AutoCacheFlush = 4u,
    }

    internal enum DigitalSignatureVerificationUIChoice : uint
    {
        All = 1u,
        None = 2u,
        NoBad = 3u,
        NoGood = 4u,
    }

    internal enum DigitalSignatureVerificationUIContext : uint
    {
        Execute = 0u,
        Install = 1u,
    }

    /// <summary>
    /// The failure codes have the high bit set, so a signed return value must be cast to uint
    /// before it is compared with them.
    /// </summary>
    internal enum WinVerifyTrustResult : uint
    {
        Success = 0u,
        ProviderUnknown = 0x800B0001u,
        ActionUnknown = 0x800B0002u,
        SubjectFormUnknown = 0x800B0003u,
        SubjectNotTrusted = 0x800B0004u,
        FileNotSigned = 0x800B0100u,
        SubjectExplicitlyDistrusted = 0x800B0111u,
        SignatureOrFileCorrupt = 0x80096010u,
        SubjectCertExpired = 0x800B0101u,
        SubjectCertificateRevoked = 0x800B010Cu,
        UntrustedRoot = 0x800B0109u,
    }
}
