namespace PrideZa.SMember
{
    /// <summary>
    /// Same marker pattern as the other file. Declaring a name here that already exists in the
    /// namespace would be a duplicate-type compile error, because both files share
    /// PrideZa.SMember.
    /// </summary>
    internal sealed class PcitureToolbarStack
    {
        /// <summary>
        /// internal and never assigned, so it is null.
        /// </summary>
        internal static readonly PcitureToolbarStack variableCount;
    }

    /// <summary>
    /// Marker for the bare "Page" prefix.
    /// </summary>
    internal sealed class PageToolbarStack
    {
        /// <summary>
        /// Reach equals internal because the class is sealed. The value is always null.
        /// </summary>
        protected internal static readonly PageToolbarStack variableCount;
    }

    /// <summary>
    /// Marker for the bare "Path" prefix.
    /// </summary>
    internal sealed class PathToolbarStack
    {
        /// <summary>
        /// Never assigned, so reading it yields null.
        /// </summary>
        internal static readonly PathToolbarStack variableCount;
    }

    internal sealed class PluginEditorToolbarStack
    {
        protected internal static readonly PluginEditorToolbarStack variableCount;
    }

    internal sealed class PathEditorToolbarStack
    {
        protected internal static readonly PathEditorToolbarStack variableCount;
    }

    internal sealed class PageTokenToolbarStack
    {
        protected internal static readonly PageTokenToolbarStack variableCount;
    }

    internal sealed class PathServiceToolbarStack
    {
        protected internal static readonly PathServiceToolbarStack variableCount;
    }

    /// <summary>
    /// Marker for the bare "Package" prefix.
    /// </summary>
    internal sealed class PackageToolbarStack
    {
        /// <summary>
        /// Sealed class, so protected internal grants no more than internal. The field stays null.
        /// </summary>
        protected internal static readonly PackageToolbarStack variableCount;
    }
}
