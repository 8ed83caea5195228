/*
 * Enumerates project scope values backed by uint; Ignore is zero, so it is the default.
 */
using System.Diagnostics.CodeAnalysis;

namespace SyneLin.WsBase
{
	internal enum ProjectScope : uint {
		Ignore = 0,
		Verify = 0x01,
		Close = 0x02,
		/// <summary>
		/// 0x03 equals Verify | Close (0x01 | 0x02), so OR-ing those two yields AutoCache.
		/// </summary>
		AutoCache = 0x03,
		AutoCacheFlush = 0x04
	}
}
