namespace App.Holders
{
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Cryptography;
    using System.IO;

    /// <summary>
    /// Underlying uint and fixed values keep the layout the native side expects.
    /// </summary>
    internal enum TrustActionKind : uint
    {
        Execute = 0x00000000,
        Install = 0x00000001
    }

    /// <summary>
    /// Values are compared against the raw status returned by the verifier, so each must match the
    /// Windows code bit for bit.
    /// </summary>
    internal enum TrustStatus : uint
    {
        // https://docs.microsoft.com/cs-cz/previous-versions/windows/desktop/aa382323(v=vs.85)
        // http://msdn.microsoft.com/en-us/library/windows/desktop/aa382384(v=vs.85).aspx
        Success                         = 0x00000000,
        /// <summary>
        /// Win32 HRESULTs are negative ints, so each is cast through int inside unchecked to keep
        /// the same bit pattern in this uint enum; without unchecked the constant conversion fails
        /// to compile.
        /// </summary>
        FileNotSigned                   = unchecked ((uint)(int)0x800B0100),
        SubjectExplicitlyDistrusted     = unchecked ((uint)(int)0x800B0111),
        SignatureOrFileCorrupt          = unchecked ((uint)(int)0x80096010),

        SubjectCertExpired              = unchecked ((uint)(int)0x800B0101), 
        
        ///<summary>A certificate was explicitly revoked by its issuer.</summary>
        SubjectCertificateRevoked       = unchecked ((uint)(int)0x800B010C),

        ///<summary>A certification chain processed correctly, but terminated in a root 
        /// certificate that is not trusted by the trust provider.</summary>
        UntrustedRoot                   = unchecked ((uint)(int)0x800B0109), 

        ProviderUnknown                 = unchecked ((uint)(int)0x800B0001),
        ActionUnknown                   = unchecked ((uint)(int)0x800B0002), // supplied trust provider does not recognize the specified action
        SubjectFormUnknown              = unchecked ((uint)(int)0x800B0003), // trust provider does not support the form specified for the subject
        
        ///<summary>The subject failed the specified verification action.</summary>
        SubjectNotTrusted               = unchecked ((uint)(int)0x800B0004), 
    }

    /// <summary>
    /// Numbering starts at 1, so zero matches no subject kind.
    /// </summary>
    internal enum TrustSubjectKind : uint
    {
        File = 1,
        Catalog = 2,
        Blob = 3,
        Signer = 4,
        Certificate = 5
    }
}
