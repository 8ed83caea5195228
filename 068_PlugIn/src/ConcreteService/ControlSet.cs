using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	/// <summary>
	/// Result codes of a file signature check. Values are unsigned, so they do not fit in int
	/// without a cast.
	/// </summary>
	internal enum ControlSet : uint
	{
		/// <summary>
		/// Zero means the signature check passed. Every other value is a failure reason.
		/// </summary>
		Success = 0U,
		ProviderUnknown = 2148204545U,
		ActionUnknown = 2148204546U,
		SubjectFormUnknown = 2148204547U,
		SubjectNotTrusted = 2148204548U,
		FileNotSigned = 2148204800U,
		SubjectExplicitlyDistrusted = 2148204817U,
		SignatureOrFileCorrupt = 2148098064U,
		SubjectCertExpired = 2148204801U,
		SubjectCertificateRevoked = 2148204812U,
		UntrustedRoot = 2148204809U
	}
}
