/*
 * Declares internal sealed DRDModeler types around the Directory name, each holding one or two
 * static readonly fields of its own type and nothing else. No field has an initializer and no
 * class declares a static constructor, so all of them stay null. The types carry no behavior, no
 * instance state and no call order. The classes that add containerEnabled beside lineSet are
 * DirectoryAttributeResourceContext, DirectoryInvokerResourceContext, DirectoryQueue,
 * DirectorySerializer and DirectoryTree.
 */
namespace DRDModeler
{
    /// <summary>
    /// Within namespace DRDModeler, an unqualified Directory resolves to this class ahead of
    /// System.IO.Directory imported by a using namespace directive. A call such as
    /// Directory.Exists(path) written in this namespace does not compile unless qualified as
    /// System.IO.Directory, because this class has no such member.
    /// </summary>
    internal sealed class Directory
    {
        /// <summary>
        /// Directory.lineSet holds null for the whole run, and no later code can change it because
        /// the field is readonly. Every reader on every thread sees the same null.
        /// </summary>
        protected internal static readonly Directory lineSet;
    }
    /// <summary>
    /// Derives from object, not System.Attribute, so despite the suffix it cannot be applied in
    /// attribute syntax such as [DirectoryAttribute]. Either that form or the shortened one fails
    /// to compile.
    /// </summary>
    internal sealed class DirectoryAttribute
    {
        protected internal static readonly DirectoryAttribute lineSet;
    }
    internal sealed class DirectoryAttributePcitureEditor
    {
        internal static readonly DirectoryAttributePcitureEditor lineSet;
    }
    internal sealed class DirectoryAttributeResourceContext
    {
        protected internal static readonly DirectoryAttributeResourceContext lineSet;
        /// <summary>
        /// The two fields are independent slots that both default to null. One is internal and the
        /// other protected internal, and because the class is sealed, both are reachable from
        /// exactly the same code in the assembly.
        /// </summary>
        internal static readonly DirectoryAttributeResourceContext containerEnabled;
    }
    /// <summary>
    /// Has no Add, Count or GetEnumerator. Collection initializer syntax such as new
    /// DirectoryCollection { x } does not compile, because that syntax needs the type to implement
    /// IEnumerable and to have an Add method.
    /// </summary>
    internal sealed class DirectoryCollection
    {
        internal static readonly DirectoryCollection lineSet;
    }
    internal sealed class DirectoryCollectionPcitureEditor
    {
        protected internal static readonly DirectoryCollectionPcitureEditor lineSet;
    }
    internal sealed class DirectoryCollectionResourceContext
    {
        internal static readonly DirectoryCollectionResourceContext lineSet;
    }
    internal sealed class DirectoryContext
    {
        internal static readonly DirectoryContext lineSet;
    }
    internal sealed class DirectoryContextResourceContext
    {
        internal static readonly DirectoryContextResourceContext lineSet;
    }
    internal sealed class DirectoryConverter
    {
        protected internal static readonly DirectoryConverter lineSet;
    }
    internal sealed class DirectoryConverterResourceContext
    {
        protected internal static readonly DirectoryConverterResourceContext lineSet;
    }
    internal sealed class DirectoryDesigner
    {
        protected internal static readonly DirectoryDesigner lineSet;
    }
    internal sealed class DirectoryDesignerPcitureEditor
    {
        protected internal static readonly DirectoryDesignerPcitureEditor lineSet;
    }
    internal sealed class DirectoryDesignerResourceContext
    {
        internal static readonly DirectoryDesignerResourceContext lineSet;
    }
    /// <summary>
    /// Declares no indexer, so d[key] on an instance does not compile. An instance can still serve
    /// as a key itself, compared by reference through the Equals and GetHashCode inherited from
    /// object.
    /// </summary>
    internal sealed class DirectoryDictionary
    {
        internal static readonly DirectoryDictionary lineSet;
    }
    internal sealed class DirectoryDictionaryPcitureEditor
    {
        internal static readonly DirectoryDictionaryPcitureEditor lineSet;
    }
    internal sealed class DirectoryDictionaryResourceContext
    {
        protected internal static readonly DirectoryDictionaryResourceContext lineSet;
    }
    internal sealed class DirectoryEditor
    {
        internal static readonly DirectoryEditor lineSet;
    }
    internal sealed class DirectoryEditorPcitureEditor
    {
        protected internal static readonly DirectoryEditorPcitureEditor lineSet;
    }
    internal sealed class DirectoryEditorResourceContext
    {
        protected internal static readonly DirectoryEditorResourceContext lineSet;
    }
    /// <summary>
    /// Inherits directly from object rather than System.EventArgs. An instance therefore cannot be
    /// passed where an EventArgs parameter is declared, such as the second argument of an
    /// EventHandler delegate.
    /// </summary>
    internal sealed class DirectoryEventArgs
    {
        internal static readonly DirectoryEventArgs lineSet;
    }
    internal sealed class DirectoryEventArgsPcitureEditor
    {
        protected internal static readonly DirectoryEventArgsPcitureEditor lineSet;
    }
    internal sealed class DirectoryEventArgsResourceContext
    {
        protected internal static readonly DirectoryEventArgsResourceContext lineSet;
    }
    internal sealed class DirectoryFactory
    {
        internal static readonly DirectoryFactory lineSet;
    }
    internal sealed class DirectoryFactoryPcitureEditor
    {
        protected internal static readonly DirectoryFactoryPcitureEditor lineSet;
    }
    internal sealed class DirectoryFactoryResourceContext
    {
        protected internal static readonly DirectoryFactoryResourceContext lineSet;
    }
    internal sealed class DirectoryHelper
    {
        protected internal static readonly DirectoryHelper lineSet;
    }
    internal sealed class DirectoryHelperResourceContext
    {
        protected internal static readonly DirectoryHelperResourceContext lineSet;
    }
    /// <summary>
    /// Shadows System.IO.DirectoryInfo the same way Directory shadows System.IO.Directory. new
    /// DirectoryInfo(path) inside this namespace targets this class, which has only the implicit
    /// parameterless constructor, so that call does not compile.
    /// </summary>
    internal sealed class DirectoryInfo
    {
        protected internal static readonly DirectoryInfo lineSet;
    }
    internal sealed class DirectoryInfoResourceContext
    {
        internal static readonly DirectoryInfoResourceContext lineSet;
    }
    internal sealed class DirectoryInvoker
    {
        protected internal static readonly DirectoryInvoker lineSet;
    }
    internal sealed class DirectoryInvokerPcitureEditor
    {
        internal static readonly DirectoryInvokerPcitureEditor lineSet;
    }
    internal sealed class DirectoryInvokerResourceContext
    {
        protected internal static readonly DirectoryInvokerResourceContext lineSet;
        /// <summary>
        /// Adding or removing this field changes nothing for lineSet. Each static field has its own
        /// storage, and no member of the class reads either one.
        /// </summary>
        internal static readonly DirectoryInvokerResourceContext containerEnabled;
    }
    internal sealed class DirectoryLayout
    {
        protected internal static readonly DirectoryLayout lineSet;
    }
    internal sealed class DirectoryLayoutPcitureEditor
    {
        protected internal static readonly DirectoryLayoutPcitureEditor lineSet;
    }
    internal sealed class DirectoryLayoutResourceContext
    {
        internal static readonly DirectoryLayoutResourceContext lineSet;
    }
    internal sealed class DirectoryList
    {
        protected internal static readonly DirectoryList lineSet;
    }
    internal sealed class DirectoryListPcitureEditor
    {
        protected internal static readonly DirectoryListPcitureEditor lineSet;
    }
    internal sealed class DirectoryListResourceContext
    {
        protected internal static readonly DirectoryListResourceContext lineSet;
    }
    internal sealed class DirectoryLoader
    {
        internal static readonly DirectoryLoader lineSet;
    }
    internal sealed class DirectoryLoaderPcitureEditor
    {
        protected internal static readonly DirectoryLoaderPcitureEditor lineSet;
    }
    internal sealed class DirectoryLoaderResourceContext
    {
        protected internal static readonly DirectoryLoaderResourceContext lineSet;
    }
    internal sealed class DirectoryManager
    {
        protected internal static readonly DirectoryManager lineSet;
    }
    internal sealed class DirectoryManagerPcitureEditor
    {
        internal static readonly DirectoryManagerPcitureEditor lineSet;
    }
    internal sealed class DirectoryManagerResourceContext
    {
        protected internal static readonly DirectoryManagerResourceContext lineSet;
    }
    internal sealed class DirectoryOptions
    {
        protected internal static readonly DirectoryOptions lineSet;
    }
    internal sealed class DirectoryOptionsResourceContext
    {
        protected internal static readonly DirectoryOptionsResourceContext lineSet;
    }
    internal sealed class DirectoryProvider
    {
        protected internal static readonly DirectoryProvider lineSet;
    }
    internal sealed class DirectoryProviderPcitureEditor
    {
        protected internal static readonly DirectoryProviderPcitureEditor lineSet;
    }
    internal sealed class DirectoryProviderResourceContext
    {
        internal static readonly DirectoryProviderResourceContext lineSet;
    }
    /// <summary>
    /// Reverses the access pattern of DirectoryAttributeResourceContext: lineSet is internal and
    /// containerEnabled protected internal. Since the class is sealed, the swap changes only the
    /// access flags that reflection reports.
    /// </summary>
    internal sealed class DirectoryQueue
    {
        internal static readonly DirectoryQueue lineSet;
        protected internal static readonly DirectoryQueue containerEnabled;
    }
    internal sealed class DirectoryQueueResourceContext
    {
        internal static readonly DirectoryQueueResourceContext lineSet;
    }
    internal sealed class DirectoryResolver
    {
        protected internal static readonly DirectoryResolver lineSet;
    }
    internal sealed class DirectoryResolverPcitureEditor
    {
        internal static readonly DirectoryResolverPcitureEditor lineSet;
    }
    internal sealed class DirectoryResolverResourceContext
    {
        internal static readonly DirectoryResolverResourceContext lineSet;
    }
    internal sealed class DirectoryResourceContext
    {
        protected internal static readonly DirectoryResourceContext lineSet;
    }
    internal sealed class DirectoryScope
    {
        internal static readonly DirectoryScope lineSet;
    }
    internal sealed class DirectoryScopeResourceContext
    {
        internal static readonly DirectoryScopeResourceContext lineSet;
    }
    internal sealed class DirectorySerializer
    {
        internal static readonly DirectorySerializer lineSet;
        /// <summary>
        /// Like lineSet, it can be assigned only during this class's static initialization. With
        /// neither an initializer nor a static constructor present, it stays null for the life of
        /// the process.
        /// </summary>
        protected internal static readonly DirectorySerializer containerEnabled;
    }
    internal sealed class DirectorySerializerResourceContext
    {
        protected internal static readonly DirectorySerializerResourceContext lineSet;
    }
    internal sealed class DirectoryService
    {
        internal static readonly DirectoryService lineSet;
    }
    internal sealed class DirectoryServicePcitureEditor
    {
        protected internal static readonly DirectoryServicePcitureEditor lineSet;
    }
    internal sealed class DirectoryServiceResourceContext
    {
        protected internal static readonly DirectoryServiceResourceContext lineSet;
    }
    internal sealed class DirectorySet
    {
        internal static readonly DirectorySet lineSet;
    }
    internal sealed class DirectorySetResourceContext
    {
        internal static readonly DirectorySetResourceContext lineSet;
    }
    internal sealed class DirectorySettings
    {
        internal static readonly DirectorySettings lineSet;
    }
    internal sealed class DirectorySettingsResourceContext
    {
        protected internal static readonly DirectorySettingsResourceContext lineSet;
    }
    internal sealed class DirectorySite
    {
        protected internal static readonly DirectorySite lineSet;
    }
    internal sealed class DirectorySiteResourceContext
    {
        protected internal static readonly DirectorySiteResourceContext lineSet;
    }
    internal sealed class DirectoryStack
    {
        protected internal static readonly DirectoryStack lineSet;
    }
    internal sealed class DirectoryStackResourceContext
    {
        protected internal static readonly DirectoryStackResourceContext lineSet;
    }
    /// <summary>
    /// Not derived from System.IO.Stream, so an instance has no Read, Write or Dispose. It cannot
    /// appear in a using statement, which requires IDisposable, or be passed where a Stream is
    /// expected.
    /// </summary>
    internal sealed class DirectoryStream
    {
        protected internal static readonly DirectoryStream lineSet;
    }
    internal sealed class DirectoryStreamResourceContext
    {
        protected internal static readonly DirectoryStreamResourceContext lineSet;
    }
    internal sealed class DirectoryTable
    {
        internal static readonly DirectoryTable lineSet;
    }
    internal sealed class DirectoryTableResourceContext
    {
        internal static readonly DirectoryTableResourceContext lineSet;
    }
    internal sealed class DirectoryToken
    {
        internal static readonly DirectoryToken lineSet;
    }
    internal sealed class DirectoryTokenPcitureEditor
    {
        protected internal static readonly DirectoryTokenPcitureEditor lineSet;
    }
    internal sealed class DirectoryTokenResourceContext
    {
        protected internal static readonly DirectoryTokenResourceContext lineSet;
    }
    internal sealed class DirectoryTree
    {
        internal static readonly DirectoryTree lineSet;
        /// <summary>
        /// Last two-field class in this file. Both fields are typed DirectoryTree and cannot hold a
        /// DirectoryTreeResourceContext, since the two are unrelated sealed types sharing only a
        /// name prefix.
        /// </summary>
        protected internal static readonly DirectoryTree containerEnabled;
    }
    internal sealed class DirectoryTreeResourceContext
    {
        protected internal static readonly DirectoryTreeResourceContext lineSet;
    }
    internal sealed class DirectoryType
    {
        /// <summary>
        /// The Type suffix does not relate it to System.Type. typeof(DirectoryType) is the
        /// System.Type describing this class, while DirectoryType.lineSet is a null reference of
        /// this class.
        /// </summary>
        internal static readonly DirectoryType lineSet;
    }
    internal sealed class DirectoryTypeResourceContext
    {
        protected internal static readonly DirectoryTypeResourceContext lineSet;
    }
}
