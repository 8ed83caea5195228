/*
 * Maps unsigned status codes to names; each nonzero member is named after its own decimal value.
 */
namespace Licensing
{
    /// <summary>
    /// Status codes returned by the security and cryptography functions.
    /// </summary>
    internal enum SecurityStatusCode : uint
    {
        /// <summary>
        /// Zero is also the enum's default, so an unassigned code reads as Success.
        /// </summary>
        Success = 0u,
        ErrorCode2148204545 = 2148204545u,
        ErrorCode2148204546 = 2148204546u,
        ErrorCode2148204547 = 2148204547u,
        ErrorCode2148204548 = 2148204548u,
        ErrorCode2148204800 = 2148204800u,
        ErrorCode2148204817 = 2148204817u,
        ErrorCode2148098064 = 2148098064u,
        ErrorCode2148204801 = 2148204801u,
        ErrorCode2148204812 = 2148204812u,
        ErrorCode2148204809 = 2148204809u,
    }
}
