namespace GALVENO.PrestressUI
{
    /// <summary>
    /// Uint-backed values 0 to 4; default(ToolbarList) is Ignore, the zero value.
    /// </summary>
    internal enum ToolbarList : uint
    {
        Ignore = 0,
        Verify = 1,
        Close = 2,
        AutoCache = 3,
        AutoCacheFlush = 4
    }
}
