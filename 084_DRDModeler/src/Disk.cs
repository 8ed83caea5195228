/*
 * Declares internal sealed DRDModeler types around the Disk name, each holding only static
 * readonly fields typed as itself. None is initialized and no class has a static constructor, so
 * every field is null from first access onward. The types share no state and need no call order.
 * Seven classes carry a containerEnabled field beside lineSet: Disk, DiskAttribute,
 * DiskSerializerResourceContext, DiskSetResourceContext, DiskStackResourceContext,
 * DiskTableResourceContext and DiskTree.
 */
namespace DRDModeler
{
    /// <summary>
    /// Disk.lineSet and Disk.containerEnabled are separate static slots of type Disk, one internal
    /// and one protected internal. Both are null, so Disk.lineSet ?? Disk.containerEnabled also
    /// evaluates to null.
    /// </summary>
    internal sealed class Disk
    {
        internal static readonly Disk lineSet;
        protected internal static readonly Disk containerEnabled;
    }
    /// <summary>
    /// Derives only from object, so attribute syntax with it fails to compile. Its two fields
    /// mirror Disk's, with the access modifiers in the opposite order: protected internal lineSet
    /// and internal containerEnabled.
    /// </summary>
    internal sealed class DiskAttribute
    {
        protected internal static readonly DiskAttribute lineSet;
        internal static readonly DiskAttribute containerEnabled;
    }
    internal sealed class DiskAttributeResourceContext
    {
        internal static readonly DiskAttributeResourceContext lineSet;
    }
    /// <summary>
    /// Exposes no members beyond those of object: no Count, no indexer and no enumerator. LINQ
    /// methods such as Where therefore do not apply to an instance.
    /// </summary>
    internal sealed class DiskCollection
    {
        protected internal static readonly DiskCollection lineSet;
    }
    internal sealed class DiskCollectionPcitureEditor
    {
        protected internal static readonly DiskCollectionPcitureEditor lineSet;
    }
    internal sealed class DiskCollectionResourceContext
    {
        internal static readonly DiskCollectionResourceContext lineSet;
    }
    internal sealed class DiskContext
    {
        protected internal static readonly DiskContext lineSet;
    }
    internal sealed class DiskContextResourceContext
    {
        internal static readonly DiskContextResourceContext lineSet;
    }
    internal sealed class DiskConverter
    {
        internal static readonly DiskConverter lineSet;
    }
    internal sealed class DiskConverterResourceContext
    {
        internal static readonly DiskConverterResourceContext lineSet;
    }
    internal sealed class DiskDesigner
    {
        protected internal static readonly DiskDesigner lineSet;
    }
    internal sealed class DiskDesignerPcitureEditor
    {
        protected internal static readonly DiskDesignerPcitureEditor lineSet;
    }
    internal sealed class DiskDesignerResourceContext
    {
        internal static readonly DiskDesignerResourceContext lineSet;
    }
    internal sealed class DiskDictionary
    {
        internal static readonly DiskDictionary lineSet;
    }
    internal sealed class DiskDictionaryPcitureEditor
    {
        protected internal static readonly DiskDictionaryPcitureEditor lineSet;
    }
    internal sealed class DiskDictionaryResourceContext
    {
        internal static readonly DiskDictionaryResourceContext lineSet;
    }
    internal sealed class DiskEditor
    {
        internal static readonly DiskEditor lineSet;
    }
    internal sealed class DiskEditorPcitureEditor
    {
        protected internal static readonly DiskEditorPcitureEditor lineSet;
    }
    internal sealed class DiskEditorResourceContext
    {
        protected internal static readonly DiskEditorResourceContext lineSet;
    }
    /// <summary>
    /// Carries no payload. With no instance fields or properties, an instance conveys nothing
    /// beyond its own reference.
    /// </summary>
    internal sealed class DiskEventArgs
    {
        protected internal static readonly DiskEventArgs lineSet;
    }
    internal sealed class DiskEventArgsPcitureEditor
    {
        protected internal static readonly DiskEventArgsPcitureEditor lineSet;
    }
    internal sealed class DiskEventArgsResourceContext
    {
        internal static readonly DiskEventArgsResourceContext lineSet;
    }
    /// <summary>
    /// Has no factory method. The implicit constructor, effectively internal because the class is
    /// internal, is the sole way to obtain an instance, and lineSet does not supply one.
    /// </summary>
    internal sealed class DiskFactory
    {
        protected internal static readonly DiskFactory lineSet;
    }
    internal sealed class DiskFactoryPcitureEditor
    {
        protected internal static readonly DiskFactoryPcitureEditor lineSet;
    }
    internal sealed class DiskFactoryResourceContext
    {
        internal static readonly DiskFactoryResourceContext lineSet;
    }
    internal sealed class DiskHelper
    {
        internal static readonly DiskHelper lineSet;
    }
    internal sealed class DiskHelperPcitureEditor
    {
        protected internal static readonly DiskHelperPcitureEditor lineSet;
    }
    internal sealed class DiskHelperResourceContext
    {
        protected internal static readonly DiskHelperResourceContext lineSet;
    }
    internal sealed class DiskInfo
    {
        protected internal static readonly DiskInfo lineSet;
    }
    internal sealed class DiskInfoPcitureEditor
    {
        protected internal static readonly DiskInfoPcitureEditor lineSet;
    }
    internal sealed class DiskInfoResourceContext
    {
        protected internal static readonly DiskInfoResourceContext lineSet;
    }
    internal sealed class DiskInvoker
    {
        internal static readonly DiskInvoker lineSet;
    }
    internal sealed class DiskInvokerResourceContext
    {
        protected internal static readonly DiskInvokerResourceContext lineSet;
    }
    internal sealed class DiskLayout
    {
        protected internal static readonly DiskLayout lineSet;
    }
    internal sealed class DiskLayoutResourceContext
    {
        internal static readonly DiskLayoutResourceContext lineSet;
    }
    /// <summary>
    /// Stores nothing: its lineSet is typed DiskList, a single null reference, not a sequence of
    /// elements.
    /// </summary>
    internal sealed class DiskList
    {
        protected internal static readonly DiskList lineSet;
    }
    internal sealed class DiskListResourceContext
    {
        protected internal static readonly DiskListResourceContext lineSet;
    }
    internal sealed class DiskLoader
    {
        internal static readonly DiskLoader lineSet;
    }
    internal sealed class DiskLoaderPcitureEditor
    {
        protected internal static readonly DiskLoaderPcitureEditor lineSet;
    }
    internal sealed class DiskLoaderResourceContext
    {
        protected internal static readonly DiskLoaderResourceContext lineSet;
    }
    internal sealed class DiskManager
    {
        internal static readonly DiskManager lineSet;
    }
    internal sealed class DiskManagerPcitureEditor
    {
        protected internal static readonly DiskManagerPcitureEditor lineSet;
    }
    internal sealed class DiskManagerResourceContext
    {
        protected internal static readonly DiskManagerResourceContext lineSet;
    }
    internal sealed class DiskOptions
    {
        internal static readonly DiskOptions lineSet;
    }
    internal sealed class DiskOptionsPcitureEditor
    {
        protected internal static readonly DiskOptionsPcitureEditor lineSet;
    }
    internal sealed class DiskOptionsResourceContext
    {
        internal static readonly DiskOptionsResourceContext lineSet;
    }
    internal sealed class DiskProvider
    {
        internal static readonly DiskProvider lineSet;
    }
    internal sealed class DiskProviderPcitureEditor
    {
        internal static readonly DiskProviderPcitureEditor lineSet;
    }
    internal sealed class DiskProviderResourceContext
    {
        internal static readonly DiskProviderResourceContext lineSet;
    }
    internal sealed class DiskQueue
    {
        protected internal static readonly DiskQueue lineSet;
    }
    internal sealed class DiskQueuePcitureEditor
    {
        protected internal static readonly DiskQueuePcitureEditor lineSet;
    }
    internal sealed class DiskQueueResourceContext
    {
        internal static readonly DiskQueueResourceContext lineSet;
    }
    internal sealed class DiskResolver
    {
        internal static readonly DiskResolver lineSet;
    }
    internal sealed class DiskResolverPcitureEditor
    {
        protected internal static readonly DiskResolverPcitureEditor lineSet;
    }
    internal sealed class DiskResolverResourceContext
    {
        protected internal static readonly DiskResolverResourceContext lineSet;
    }
    internal sealed class DiskResourceContext
    {
        internal static readonly DiskResourceContext lineSet;
    }
    internal sealed class DiskScope
    {
        protected internal static readonly DiskScope lineSet;
    }
    internal sealed class DiskScopePcitureEditor
    {
        protected internal static readonly DiskScopePcitureEditor lineSet;
    }
    internal sealed class DiskScopeResourceContext
    {
        protected internal static readonly DiskScopeResourceContext lineSet;
    }
    /// <summary>
    /// Nothing overrides the defaults from object. An instance's GetType().Name returns
    /// "DiskSerializer", and ToString() returns the full name "DRDModeler.DiskSerializer".
    /// </summary>
    internal sealed class DiskSerializer
    {
        internal static readonly DiskSerializer lineSet;
    }
    internal sealed class DiskSerializerResourceContext
    {
        protected internal static readonly DiskSerializerResourceContext lineSet;
        /// <summary>
        /// Sits beside lineSet on this ResourceContext class. Both fields are null and cannot be
        /// assigned later, so a check like containerEnabled != null is false on every path.
        /// </summary>
        internal static readonly DiskSerializerResourceContext containerEnabled;
    }
    internal sealed class DiskService
    {
        internal static readonly DiskService lineSet;
    }
    internal sealed class DiskServiceResourceContext
    {
        protected internal static readonly DiskServiceResourceContext lineSet;
    }
    internal sealed class DiskSet
    {
        protected internal static readonly DiskSet lineSet;
    }
    internal sealed class DiskSetResourceContext
    {
        protected internal static readonly DiskSetResourceContext lineSet;
        /// <summary>
        /// Same shape as DiskSerializerResourceContext: protected internal lineSet and internal
        /// containerEnabled, both null.
        /// </summary>
        internal static readonly DiskSetResourceContext containerEnabled;
    }
    internal sealed class DiskSettings
    {
        internal static readonly DiskSettings lineSet;
    }
    internal sealed class DiskSettingsResourceContext
    {
        protected internal static readonly DiskSettingsResourceContext lineSet;
    }
    internal sealed class DiskSite
    {
        protected internal static readonly DiskSite lineSet;
    }
    internal sealed class DiskSitePcitureEditor
    {
        internal static readonly DiskSitePcitureEditor lineSet;
    }
    internal sealed class DiskSiteResourceContext
    {
        protected internal static readonly DiskSiteResourceContext lineSet;
    }
    internal sealed class DiskStack
    {
        protected internal static readonly DiskStack lineSet;
    }
    internal sealed class DiskStackPcitureEditor
    {
        protected internal static readonly DiskStackPcitureEditor lineSet;
    }
    internal sealed class DiskStackResourceContext
    {
        internal static readonly DiskStackResourceContext lineSet;
        /// <summary>
        /// The order flips here, with internal lineSet and protected internal containerEnabled. In
        /// a sealed class that difference has no effect on which code can read either field.
        /// </summary>
        protected internal static readonly DiskStackResourceContext containerEnabled;
    }
    /// <summary>
    /// Like DirectoryStream, it is neither an IO stream nor IDisposable. It cannot be wrapped in a
    /// using statement or passed to APIs taking a Stream.
    /// </summary>
    internal sealed class DiskStream
    {
        protected internal static readonly DiskStream lineSet;
    }
    internal sealed class DiskStreamPcitureEditor
    {
        internal static readonly DiskStreamPcitureEditor lineSet;
    }
    internal sealed class DiskStreamResourceContext
    {
        protected internal static readonly DiskStreamResourceContext lineSet;
    }
    internal sealed class DiskTable
    {
        internal static readonly DiskTable lineSet;
    }
    internal sealed class DiskTableResourceContext
    {
        internal static readonly DiskTableResourceContext lineSet;
        /// <summary>
        /// Repeats the DiskStackResourceContext pattern, and reading either field yields null.
        /// DiskTable.lineSet, a field of a different class, is null as well but typed DiskTable.
        /// </summary>
        protected internal static readonly DiskTableResourceContext containerEnabled;
    }
    internal sealed class DiskToken
    {
        protected internal static readonly DiskToken lineSet;
    }
    internal sealed class DiskTokenPcitureEditor
    {
        internal static readonly DiskTokenPcitureEditor lineSet;
    }
    internal sealed class DiskTokenResourceContext
    {
        internal static readonly DiskTokenResourceContext lineSet;
    }
    internal sealed class DiskTree
    {
        protected internal static readonly DiskTree lineSet;
        /// <summary>
        /// Last two-field class in this file, with protected internal lineSet and internal
        /// containerEnabled. Both are null, so ReferenceEquals(DiskTree.lineSet,
        /// DiskTree.containerEnabled) returns true.
        /// </summary>
        internal static readonly DiskTree containerEnabled;
    }
    internal sealed class DiskTreePcitureEditor
    {
        protected internal static readonly DiskTreePcitureEditor lineSet;
    }
    internal sealed class DiskTreeResourceContext
    {
        protected internal static readonly DiskTreeResourceContext lineSet;
    }
    /// <summary>
    /// Unrelated to DiskTypePcitureEditor by inheritance, so
    /// typeof(DiskType).IsAssignableFrom(typeof(DiskTypePcitureEditor)) is false. A DiskType field
    /// cannot hold the other type's instance.
    /// </summary>
    internal sealed class DiskType
    {
        protected internal static readonly DiskType lineSet;
    }
    internal sealed class DiskTypePcitureEditor
    {
        protected internal static readonly DiskTypePcitureEditor lineSet;
    }
    internal sealed class DiskTypeResourceContext
    {
        protected internal static readonly DiskTypeResourceContext lineSet;
    }
}
