namespace PlugIn.ConcreteService
{
	/// <summary>
	/// Values are passed as uint, so they must match the native numbering exactly.
	/// </summary>
	internal enum MemoryHelper : uint
	{
		Ignore = 0U,
		Verify = 1U,
		Close = 2U,
		AutoCache = 3U,
		AutoCacheFlush = 4U
	}
}
