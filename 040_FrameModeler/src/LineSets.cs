namespace FrameModeler
{
    /// <summary>
    /// Every class in this file is sealed and holds one static readonly field of its own type. No
    /// initializer or static constructor assigns the field, so it always stays null.
    /// </summary>
    internal sealed class Icon
    {
        /// <summary>
        /// This field is readonly and unassigned, so reading it always yields null.
        /// </summary>
        internal static readonly Icon lineSet;
    }

    internal sealed class ImageDictionary
    {
        internal static readonly ImageDictionary lineSet;
    }

    internal sealed class MenuManager
    {
        internal static readonly MenuManager lineSet;
    }

    internal sealed class NetworkInfo
    {
        internal static readonly NetworkInfo lineSet;
    }

    /// <summary>
    /// In a sealed class, protected internal adds no access beyond internal, because no other class
    /// can derive from it.
    /// </summary>
    internal sealed class OptionsScope
    {
        protected internal static readonly OptionsScope lineSet;
    }

    internal sealed class OutlineList
    {
        protected internal static readonly OutlineList lineSet;
    }

    internal sealed class PageFactory
    {
        protected internal static readonly PageFactory lineSet;
    }

    internal sealed class PluginList
    {
        protected internal static readonly PluginList lineSet;
    }

    internal sealed class PluginSite
    {
        protected internal static readonly PluginSite lineSet;
    }

    internal sealed class ReferenceEventArgs
    {
        protected internal static readonly ReferenceEventArgs lineSet;
    }

    internal sealed class ResourceFactory
    {
        protected internal static readonly ResourceFactory lineSet;
    }

    internal sealed class Store
    {
        internal static readonly Store lineSet;
    }

    internal sealed class StreamList
    {
        protected internal static readonly StreamList lineSet;
    }

    internal sealed class SymbolInfo
    {
        protected internal static readonly SymbolInfo lineSet;
    }

    internal sealed class SymbolTree
    {
        internal static readonly SymbolTree lineSet;
    }

    internal sealed class TextFileSerializer
    {
        protected internal static readonly TextFileSerializer lineSet;
    }

    internal sealed class ToolboxTree
    {
        protected internal static readonly ToolboxTree lineSet;
    }

    internal sealed class VectorTree
    {
        internal static readonly VectorTree lineSet;
    }

    internal sealed class ViewSite
    {
        internal static readonly ViewSite lineSet;
    }

    internal sealed class ViewToken
    {
        protected internal static readonly ViewToken lineSet;
    }
}
