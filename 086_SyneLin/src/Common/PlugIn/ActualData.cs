using System;

namespace SyneLin.Common.PlugIn
{
    public delegate void ChangedDataDelegate(IPlugIn sender, TypeChanged typeChange);

    /// <summary>
    /// Flags, so values can be combined: Save with RefreshUI gives 5. Any is 0 and matches no flag
    /// bit; None, the name another version of the controllers gives it, is the same.
    /// </summary>
    [Flags]
    public enum TypeChanged
    {
        Any = 0,
        Save = 1,
        Recalculate = 2,
        RefreshUI = 4,
        Special = 8,
        None = 0
    }
}
