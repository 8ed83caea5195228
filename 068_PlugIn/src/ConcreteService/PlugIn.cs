/*
 * Declares the unsigned constants used with the Windows WinVerifyTrust API and its WINTRUST_DATA
 * structure: UI choice and context, provider flags, union choice, revocation checks, state action,
 * and the result codes the call returns.
 */
using System;

namespace PlugIn.ConcreteService
{
        internal enum TrustUiContext : uint
        {
                Execute = 0u,
                Install = 1u,
        }

        /// <summary>
        /// Each member is a single bit, so values combine with |; for example, RevocationCheckChain
        /// | SaferFlag is 64 + 256 = 320.
        /// </summary>
        [Flags]
        internal enum TrustProviderFlags : uint
        {
                UseIe4TrustFlag = 1u,
                NoIe4ChainFlag = 2u,
                NoPolicyUsageFlag = 4u,
                RevocationCheckNone = 16u,
                RevocationCheckEndCert = 32u,
                RevocationCheckChain = 64u,
                RevocationCheckChainExcludeRoot = 128u,
                SaferFlag = 256u,
                HashOnlyFlag = 512u,
                UseDefaultOsverCheck = 1024u,
                LifetimeSigningFlag = 2048u,
                CacheOnlyUrlRetrieval = 4096u,
                DisableMD2andMD4 = 8192u,
        }

        /// <summary>
        /// The failures are HRESULTs with the high bit set, which is why the enum is uint;
        /// 2148204545 is 0x800B0001, and as a signed int these values would be negative.
        /// </summary>
        internal enum TrustResult : uint
        {
                Success = 0u,
                ProviderUnknown = 2148204545u,
                ActionUnknown = 2148204546u,
                SubjectFormUnknown = 2148204547u,
                SubjectNotTrusted = 2148204548u,
                FileNotSigned = 2148204800u,
                SubjectExplicitlyDistrusted = 2148204817u,
                /// <summary>
                /// This code is 0x80096010, from a different facility than the other failures, so a
                /// range check on the 0x800B prefix would miss it.
                /// </summary>
                SignatureOrFileCorrupt = 2148098064u,
                SubjectCertExpired = 2148204801u,
                SubjectCertificateRevoked = 2148204812u,
                UntrustedRoot = 2148204809u,
        }

        /// <summary>
        /// Verify leaves state open for a later call with Close, which frees it.
        /// </summary>
        internal enum TrustStateAction : uint
        {
                Ignore = 0u,
                Verify = 1u,
                Close = 2u,
                AutoCache = 3u,
                AutoCacheFlush = 4u,
        }

        /// <summary>
        /// Selects which member of the WINTRUST_DATA union is filled in, such as a file or a
        /// catalog.
        /// </summary>
        internal enum TrustUnionChoice : uint
        {
                File = 1u,
                Catalog = 2u,
                Blob = 3u,
                Signer = 4u,
                Certificate = 5u,
        }

        internal enum TrustRevocationChecks : uint
        {
                None = 0u,
                WholeChain = 1u,
        }

        internal enum TrustUiChoice : uint
        {
                All = 1u,
                None = 2u,
                NoBad = 3u,
                NoGood = 4u,
        }
}
