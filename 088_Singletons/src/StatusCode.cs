/*
 * Status codes with fixed unsigned values, where Success is zero and each other member has its own
 * nonzero value.
 */
namespace Singletons {
    /// <summary>
    /// The uint base is required because every nonzero value exceeds int.MaxValue.
    /// </summary>
    internal enum StatusCode : uint {
        Success = 0U,
        Failed = 2148204545U,
        Pending = 2148204546U,
        Aborted = 2148204547U,
        Timeout = 2148204548U,
        Denied = 2148204800U,
        Invalid = 2148204817U,
        Unavailable = 2148098064U,
        Conflict = 2148204801U,
        Exhausted = 2148204812U,
        Cancelled = 2148204809U,
    }
}
