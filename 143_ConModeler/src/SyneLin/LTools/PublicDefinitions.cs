using System;

namespace SyneLin.LTools
{
    #region Definitions from WinTrust.h

    internal enum WinVerifyTrustResult : uint
    {
        /// <summary>
        /// Values match the HRESULT codes returned by WinVerifyTrust; only Success (0) means the
        /// check passed.
        /// </summary>
        Success = 0x00000000,
        ProviderUnknown = 0x800b0001,
        ActionUnknown = 0x800b0002,
        SubjectFormUnknown = 0x800b0003,
        SubjectNotTrusted = 0x800b0004,
        /// <summary>
        /// FileNotSigned is a separate result from SignatureOrFileCorrupt, so callers can tell a
        /// missing signature from a broken one.
        /// </summary>
        FileNotSigned = 0x800B0100,
        SubjectExplicitlyDistrusted = 0x800B0111,
        SignatureOrFileCorrupt = 0x80096010,
        SubjectCertExpired = 0x800B0101,
        SubjectCertificateRevoked = 0x800B010C,
        UntrustedRoot = 0x800B0109
    }

    /// <summary>
    /// WINTRUST.H
    /// Enumerations
    /// </summary>
    internal enum DigitalSignatureVerificationChoice : uint
    {
        /// <summary>
        /// Numbering starts at 1 to match the WTD_CHOICE values that WinVerifyTrust expects; the
        /// following members count up from there.
        /// </summary>
        File = 1,
        Catalog,
        Blob,
        Signer,
        Certificate
    }

    [Flags]
    internal enum DigitalSignatureVerificationProvFlags : uint
    {
        /// <summary>
        /// Bit flags combined into the provider flags field of the trust data structure, so the
        /// exact values must match WinTrust.h.
        /// </summary>
        UseIe4TrustFlag = 0x1,
        NoIe4ChainFlag = 0x2,
        NoPolicyUsageFlag = 0x4,
        RevocationCheckNone = 0x10,
        RevocationCheckEndCert = 0x20,
        RevocationCheckChain = 0x40,
        RevocationCheckChainExcludeRoot = 0x80,
        SaferFlag = 0x100,
        HashOnlyFlag = 0x200,
        UseDefaultOsverCheck = 0x400,
        LifetimeSigningFlag = 0x800,
        CacheOnlyUrlRetrieval = 0x1000,
        DisableMD2andMD4 = 0x2000
    }

    internal enum DigitalSignatureVerificationRevocationChecks : uint
    {
        /// <summary>
        /// WholeChain is 1, the value the trust data structure uses to request revocation checking
        /// of the whole certificate chain.
        /// </summary>
        None = 0,
        WholeChain
    }

    /// <summary>
    /// Specifies whether to verify the data or remove verification data.
    /// </summary>
    internal enum DigitalSignatureVerificationStateAction : uint
    {
        /// <summary>
        /// Verify opens verification state that a later call with Close must release; the numbering
        /// follows WinTrust.h.
        /// </summary>
        Ignore = 0,
        Verify,
        Close,
        AutoCache,
        AutoCacheFlush
    }

    /// <summary>
    /// Indicates whether to display a user interface (UI).
    /// </summary>
    internal enum DigitalSignatureVerificationUIChoice : uint
    {
        //Display UI.
        All = 1,
        // Do not display any UI.
        None = 2,
        // Display UI only if the signature is bad.
        NoBad = 3,
        // Display UI only if the signature is good.
        NoGood = 4
    }

    /// <summary>
    /// Execute is 0 and Install 1, the values the trust data structure uses for the UI context.
    /// </summary>
    internal enum DigitalSignatureVerificationUIContext : uint
    {
        /// <summary>
        /// Display "Do you want to open or execute this?" ("Open File - Security Warning") dialog box.
        /// </summary>
        Execute = 0,
        /// <summary>
        /// Display "Do you want to install this software?" ("Software Install" - Security Warning) dialog box
        /// </summary>
        Install
    }
    #endregion
}
