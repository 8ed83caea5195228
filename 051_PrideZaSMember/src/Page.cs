#pragma warning disable

namespace PrideZa.SMember
{
    internal sealed class PageAttribute
    {
        /// <summary>
        /// A type pattern never matches null, so PageAttribute.rootCategory is PageAttribute
        /// evaluates to false, while PageAttribute.rootCategory is null evaluates to true.
        /// </summary>
        protected internal static readonly PageAttribute rootCategory;
    }

    internal sealed class PageAttributeDirectorySerializer
    {
        protected internal static readonly PageAttributeDirectorySerializer rootCategory;
    }

    internal sealed class PageAttributeXmlFileInvoker
    {
        internal static readonly PageAttributeXmlFileInvoker rootCategory;
    }

    internal sealed class PageCollection
    {
        protected internal static readonly PageCollection rootCategory;
    }

    internal sealed class PageCollectionDirectorySerializer
    {
        protected internal static readonly PageCollectionDirectorySerializer rootCategory;
    }

    internal sealed class PageCollectionXmlFileInvoker
    {
        protected internal static readonly PageCollectionXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// PageContext overloads neither == nor Equals, so equality is by reference: new PageContext()
    /// == new PageContext() is false even though the two instances hold no differing data.
    /// </summary>
    internal sealed class PageContext
    {
        protected internal static readonly PageContext rootCategory;
    }

    internal sealed class PageContextDirectorySerializer
    {
        internal static readonly PageContextDirectorySerializer rootCategory;
    }

    internal sealed class PageContextXmlFileInvoker
    {
        protected internal static readonly PageContextXmlFileInvoker rootCategory;
    }

    internal sealed class PageConverter
    {
        protected internal static readonly PageConverter rootCategory;
    }

    internal sealed class PageConverterDirectorySerializer
    {
        protected internal static readonly PageConverterDirectorySerializer rootCategory;
    }

    internal sealed class PageConverterXmlFileInvoker
    {
        internal static readonly PageConverterXmlFileInvoker rootCategory;
    }

    internal sealed class PageDesigner
    {
        protected internal static readonly PageDesigner rootCategory;
    }

    internal sealed class PageDesignerDirectorySerializer
    {
        protected internal static readonly PageDesignerDirectorySerializer rootCategory;
    }

    internal sealed class PageDesignerXmlFileInvoker
    {
        protected internal static readonly PageDesignerXmlFileInvoker rootCategory;
    }

    internal sealed class PageDictionary
    {
        protected internal static readonly PageDictionary rootCategory;

        /// <summary>
        /// Each static readonly field is set on its own: an initializer added to fontEnabled would
        /// leave rootCategory at its null default, and the reverse holds too.
        /// </summary>
        internal static readonly PageDictionary fontEnabled;
    }

    internal sealed class PageDictionaryDirectorySerializer
    {
        internal static readonly PageDictionaryDirectorySerializer rootCategory;
    }

    internal sealed class PageDictionaryXmlFileInvoker
    {
        internal static readonly PageDictionaryXmlFileInvoker rootCategory;
    }

    internal sealed class PageDirectorySerializer
    {
        protected internal static readonly PageDirectorySerializer rootCategory;
    }

    /// <summary>
    /// A static field has one storage location for the type rather than one per instance, so every
    /// reader of PageEditor.rootCategory, on any thread, sees the same reference.
    /// </summary>
    internal sealed class PageEditor
    {
        internal static readonly PageEditor rootCategory;
    }

    internal sealed class PageEditorXmlFileInvoker
    {
        protected internal static readonly PageEditorXmlFileInvoker rootCategory;
    }

    internal sealed class PageEventArgs
    {
        internal static readonly PageEventArgs rootCategory;
    }

    internal sealed class PageEventArgsXmlFileInvoker
    {
        internal static readonly PageEventArgsXmlFileInvoker rootCategory;
    }

    internal sealed class PageFactory
    {
        internal static readonly PageFactory rootCategory;
    }

    internal sealed class PageFactoryDirectorySerializer
    {
        protected internal static readonly PageFactoryDirectorySerializer rootCategory;
    }

    internal sealed class PageFactoryXmlFileInvoker
    {
        internal static readonly PageFactoryXmlFileInvoker rootCategory;
    }

    internal sealed class PageHelper
    {
        protected internal static readonly PageHelper rootCategory;
    }

    internal sealed class PageHelperDirectorySerializer
    {
        protected internal static readonly PageHelperDirectorySerializer rootCategory;
    }

    internal sealed class PageHelperXmlFileInvoker
    {
        internal static readonly PageHelperXmlFileInvoker rootCategory;
    }

    internal sealed class PageInfo
    {
        /// <summary>
        /// PageInfo.rootCategory?.GetHashCode() has type int? and evaluates to null here, whereas
        /// calling GetHashCode() on the field directly throws NullReferenceException.
        /// </summary>
        internal static readonly PageInfo rootCategory;
    }

    internal sealed class PageInfoXmlFileInvoker
    {
        internal static readonly PageInfoXmlFileInvoker rootCategory;
    }

    internal sealed class PageInvoker
    {
        internal static readonly PageInvoker rootCategory;
    }

    internal sealed class PageInvokerDirectorySerializer
    {
        internal static readonly PageInvokerDirectorySerializer rootCategory;
    }

    internal sealed class PageInvokerXmlFileInvoker
    {
        protected internal static readonly PageInvokerXmlFileInvoker rootCategory;
    }

    internal sealed class PageLayoutDirectorySerializer
    {
        protected internal static readonly PageLayoutDirectorySerializer rootCategory;
    }

    internal sealed class PageLayoutXmlFileInvoker
    {
        internal static readonly PageLayoutXmlFileInvoker rootCategory;
    }

    internal sealed class PageList
    {
        protected internal static readonly PageList rootCategory;

        /// <summary>
        /// Reflection reports this internal field with IsAssembly true, while the protected
        /// internal rootCategory reports IsFamilyOrAssembly true. Filters on those flags therefore
        /// treat the two differently, even though C# callers reach both alike.
        /// </summary>
        internal static readonly PageList fontEnabled;
    }

    internal sealed class PageListDirectorySerializer
    {
        internal static readonly PageListDirectorySerializer rootCategory;
    }

    internal sealed class PageListXmlFileInvoker
    {
        protected internal static readonly PageListXmlFileInvoker rootCategory;
    }

    internal sealed class PageLoader
    {
        internal static readonly PageLoader rootCategory;
    }

    internal sealed class PageLoaderXmlFileInvoker
    {
        protected internal static readonly PageLoaderXmlFileInvoker rootCategory;
    }

    internal sealed class PageManager
    {
        protected internal static readonly PageManager rootCategory;
    }

    internal sealed class PageManagerDirectorySerializer
    {
        internal static readonly PageManagerDirectorySerializer rootCategory;
    }

    internal sealed class PageManagerXmlFileInvoker
    {
        internal static readonly PageManagerXmlFileInvoker rootCategory;
    }

    internal sealed class PageOptions
    {
        internal static readonly PageOptions rootCategory;
    }

    internal sealed class PageOptionsXmlFileInvoker
    {
        protected internal static readonly PageOptionsXmlFileInvoker rootCategory;
    }

    internal sealed class PageProvider
    {
        internal static readonly PageProvider rootCategory;
    }

    internal sealed class PageProviderDirectorySerializer
    {
        protected internal static readonly PageProviderDirectorySerializer rootCategory;
    }

    internal sealed class PageProviderXmlFileInvoker
    {
        protected internal static readonly PageProviderXmlFileInvoker rootCategory;
    }

    internal sealed class PageQueue
    {
        internal static readonly PageQueue rootCategory;

        /// <summary>
        /// C# forbids passing a static readonly field by ref outside its own static constructor, so
        /// calls such as Interlocked.CompareExchange(ref PageQueue.fontEnabled, ...) do not
        /// compile.
        /// </summary>
        protected internal static readonly PageQueue fontEnabled;
    }

    internal sealed class PageQueueDirectorySerializer
    {
        protected internal static readonly PageQueueDirectorySerializer rootCategory;
    }

    internal sealed class PageQueueXmlFileInvoker
    {
        protected internal static readonly PageQueueXmlFileInvoker rootCategory;
    }

    internal sealed class PageResolverDirectorySerializer
    {
        internal static readonly PageResolverDirectorySerializer rootCategory;
    }

    internal sealed class PageResolverXmlFileInvoker
    {
        protected internal static readonly PageResolverXmlFileInvoker rootCategory;
    }

    internal sealed class PageScope
    {
        internal static readonly PageScope rootCategory;

        /// <summary>
        /// nameof(PageScope.fontEnabled) yields the text fontEnabled at compile time, so reflection
        /// lookups written with nameof follow a rename of the field.
        /// </summary>
        protected internal static readonly PageScope fontEnabled;
    }

    internal sealed class PageScopeXmlFileInvoker
    {
        protected internal static readonly PageScopeXmlFileInvoker rootCategory;
    }

    internal sealed class PageSerializer
    {
        internal static readonly PageSerializer rootCategory;
    }

    internal sealed class PageSerializerDirectorySerializer
    {
        protected internal static readonly PageSerializerDirectorySerializer rootCategory;
    }

    internal sealed class PageSerializerXmlFileInvoker
    {
        protected internal static readonly PageSerializerXmlFileInvoker rootCategory;
    }

    internal sealed class PageService
    {
        /// <summary>
        /// PageService declares no instance fields, so each instance holds only what every object
        /// carries; creating many of them stores no per-instance data.
        /// </summary>
        internal static readonly PageService rootCategory;
    }

    internal sealed class PageServiceXmlFileInvoker
    {
        protected internal static readonly PageServiceXmlFileInvoker rootCategory;
    }

    internal sealed class PageSet
    {
        protected internal static readonly PageSet rootCategory;
    }

    internal sealed class PageSetXmlFileInvoker
    {
        protected internal static readonly PageSetXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// PageSettings has no static constructor and its field no initializer, so reading
    /// PageSettings.rootCategory cannot raise TypeInitializationException from this class. That
    /// changes if an initializer that can throw is added.
    /// </summary>
    internal sealed class PageSettings
    {
        internal static readonly PageSettings rootCategory;
    }

    internal sealed class PageSettingsDirectorySerializer
    {
        internal static readonly PageSettingsDirectorySerializer rootCategory;
    }

    internal sealed class PageSettingsXmlFileInvoker
    {
        internal static readonly PageSettingsXmlFileInvoker rootCategory;
    }

    internal sealed class PageSite
    {
        protected internal static readonly PageSite rootCategory;
    }

    internal sealed class PageSiteDirectorySerializer
    {
        internal static readonly PageSiteDirectorySerializer rootCategory;
    }

    internal sealed class PageSiteXmlFileInvoker
    {
        protected internal static readonly PageSiteXmlFileInvoker rootCategory;
    }

    internal sealed class PageStack
    {
        /// <summary>
        /// PageStack is a class, while PackageStack in this namespace is a uint enum; the names are
        /// close, so check which one a declaration refers to.
        /// </summary>
        internal static readonly PageStack rootCategory;
    }

    internal sealed class PageStackDirectorySerializer
    {
        protected internal static readonly PageStackDirectorySerializer rootCategory;
    }

    internal sealed class PageStackXmlFileInvoker
    {
        internal static readonly PageStackXmlFileInvoker rootCategory;
    }

    internal sealed class PageStream
    {
        protected internal static readonly PageStream rootCategory;
    }

    internal sealed class PageStreamDirectorySerializer
    {
        protected internal static readonly PageStreamDirectorySerializer rootCategory;
    }

    internal sealed class PageStreamXmlFileInvoker
    {
        protected internal static readonly PageStreamXmlFileInvoker rootCategory;
    }

    internal sealed class PageTable
    {
        /// <summary>
        /// default(PageTable) is null, as for any class type, so PageTable.rootCategory ==
        /// default(PageTable) evaluates to true.
        /// </summary>
        internal static readonly PageTable rootCategory;
    }

    internal sealed class PageTableDirectorySerializer
    {
        protected internal static readonly PageTableDirectorySerializer rootCategory;
    }

    internal sealed class PageTableXmlFileInvoker
    {
        internal static readonly PageTableXmlFileInvoker rootCategory;
    }

    internal sealed class PageToken
    {
        protected internal static readonly PageToken rootCategory;
    }

    internal sealed class PageTokenDirectorySerializer
    {
        protected internal static readonly PageTokenDirectorySerializer rootCategory;
    }

    internal sealed class PageTokenXmlFileInvoker
    {
        internal static readonly PageTokenXmlFileInvoker rootCategory;
    }

    internal sealed class PageTree
    {
        protected internal static readonly PageTree rootCategory;
    }

    internal sealed class PageTreeXmlFileInvoker
    {
        protected internal static readonly PageTreeXmlFileInvoker rootCategory;
    }

    internal sealed class PageType
    {
        internal static readonly PageType rootCategory;
    }

    internal sealed class PageTypeDirectorySerializer
    {
        internal static readonly PageTypeDirectorySerializer rootCategory;
    }

    internal sealed class PageTypeXmlFileInvoker
    {
        protected internal static readonly PageTypeXmlFileInvoker rootCategory;
    }

    internal sealed class PageXmlFileInvoker
    {
        /// <summary>
        /// A field typed as its own class is legal because it stores a reference; in a struct, only
        /// a static field may have the struct's own type, and an instance field of that type would
        /// not compile.
        /// </summary>
        protected internal static readonly PageXmlFileInvoker rootCategory;
    }
}
