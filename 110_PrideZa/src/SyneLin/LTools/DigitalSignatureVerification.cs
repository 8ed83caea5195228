/*
 * Declares unsigned enums whose values mirror the result codes and request fields of the Windows
 * WinVerifyTrust signature check, so they match that API's 32-bit unsigned values.
 */
using System;

namespace SyneLin.LTools
{
    /// <summary>
    /// Success is zero and every failure code has the high bit set, which is why the backing type
    /// is uint rather than int.
    /// </summary>
    internal enum WinVerifyTrustResult : uint
    {
        Success = 0x00000000,
        ProviderUnknown = 0x800B0001,
        ActionUnknown = 0x800B0002,
        SubjectFormUnknown = 0x800B0003,
        SubjectNotTrusted = 0x800B0004,
        FileNotSigned = 0x800B0100,
        SubjectExplicitlyDistrusted = 0x800B0111,
        SignatureOrFileCorrupt = 0x80096010,
        SubjectCertExpired = 0x800B0101,
        SubjectCertificateRevoked = 0x800B010C,
        UntrustedRoot = 0x800B0109,
    }

    /// <summary>
    /// These are sequential values, not bits, so combining them is meaningless: File | Catalog
    /// gives 3, which is Blob.
    /// </summary>
    internal enum DigitalSignatureVerificationChoice : uint
    {
        File = 0x00000001,
        Catalog = 0x00000002,
        Blob = 0x00000003,
        Signer = 0x00000004,
        Certificate = 0x00000005,
    }

    internal enum DigitalSignatureVerificationUIContext : uint
    {
        Execute = 0x00000000,
        Install = 0x00000001,
    }

    internal enum DigitalSignatureVerificationUIChoice : uint
    {
        All = 0x00000001,
        None = 0x00000002,
        NoBad = 0x00000003,
        NoGood = 0x00000004,
    }

    internal enum DigitalSignatureVerificationRevocationChecks : uint
    {
        None = 0x00000000,
        WholeChain = 0x00000001,
    }

    /// <summary>
    /// A request made with Verify keeps state that a later request with Close releases.
    /// </summary>
    internal enum DigitalSignatureVerificationStateAction : uint
    {
        Ignore = 0x00000000,
        Verify = 0x00000001,
        Close = 0x00000002,
        AutoCache = 0x00000003,
        AutoCacheFlush = 0x00000004,
    }

    /// <summary>
    /// Each member is a distinct single bit, so members combine with bitwise OR, e.g.
    /// RevocationCheckChain | HashOnlyFlag is 0x240.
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
        DisableMD2andMD4 = 0x00002000,
    }
}
