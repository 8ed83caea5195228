using System;

namespace SyneLin.LTools
{
    /// <summary>
    /// Values match the WinVerifyTrust native API constants and are passed to it unchanged, so they
    /// must not be renumbered.
    /// </summary>
    internal enum DigitalSignatureVerificationChoice : uint
    {
        File = 1,
        Catalog = 2,
        Blob = 3,
        Signer = 4,
        Certificate = 5
    }

    /// <summary>
    /// Whether to check revocation across the whole certificate chain.
    /// </summary>
    internal enum DigitalSignatureVerificationRevocationChecks : uint
    {
        None = 0x00000000,
        WholeChain = 0x00000001
    }

    /// <summary>
    /// Provider flags are bits that combine with OR.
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

    /// <summary>
    /// Verify opens a state that needs a later Close to release it.
    /// </summary>
    internal enum DigitalSignatureVerificationStateAction : uint
    {
        Ignore = 0x00000000,
        Verify = 0x00000001,
        Close = 0x00000002,
        AutoCache = 0x00000003,
        AutoCacheFlush = 0x00000004
    }

    /// <summary>
    /// UI choice for verification; None shows no dialog during the check.
    /// </summary>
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

    /// <summary>
    /// Result codes returned by WinVerifyTrust; only Success means the signature was accepted, and
    /// any other value, listed here or not, counts as failure.
    /// </summary>
    internal enum WinVerifyTrustResult : uint
    {
        Success = 0,
        ProviderUnknown = 0x800b0001,           // Trust provider is not recognized on this system
        ActionUnknown = 0x800b0002,             // Trust provider does not support the specified action
        SubjectFormUnknown = 0x800b0003,        // Trust provider does not support the form specified for the subject
        SubjectNotTrusted = 0x800b0004,         // Subject failed the specified verification action
        FileNotSigned = 0x800B0100,             // TRUST_E_NOSIGNATURE - File was not signed
        SubjectExplicitlyDistrusted = 0x800B0111, // Signer's certificate is in the Untrusted Publishers store
        SignatureOrFileCorrupt = 0x80096010,    // TRUST_E_BAD_DIGEST, hash that was computed didn't match what was contained in the PKCS7 Digital Certificate Extension / file has been tampered with
        SubjectCertExpired = 0x800B0101,        // CERT_E_EXPIRED - One of the certificates is invalid - such as having an expiration date in the past (EXPIRED CERTIFICATE)
        SubjectCertificateRevoked = 0x800B010C, // CERT_E_REVOKED - Trust for this certificate or one of the certificates in the certificate chain has been revoked. 
        UntrustedRoot = 0x800B0109              // CERT_E_UNTRUSTEDROOT
    }
}
