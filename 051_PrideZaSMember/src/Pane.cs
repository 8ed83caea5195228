#pragma warning disable

namespace PrideZa.SMember
{
    internal sealed class Pane
    {
        /// <summary>
        /// The class is sealed but not static, so callers can both create Pane instances and read
        /// Pane.rootCategory; marking it static would forbid new Pane() and require every member to
        /// be static.
        /// </summary>
        internal static readonly Pane rootCategory;
    }

    internal sealed class PaneAttributeDirectorySerializer
    {
        protected internal static readonly PaneAttributeDirectorySerializer rootCategory;
    }

    internal sealed class PaneAttributeXmlFileInvoker
    {
        protected internal static readonly PaneAttributeXmlFileInvoker rootCategory;
    }

    internal sealed class PaneCollection
    {
        /// <summary>
        /// PaneCollection exposes no GetEnumerator, so foreach over PaneCollection.rootCategory
        /// fails to compile whatever the field holds.
        /// </summary>
        protected internal static readonly PaneCollection rootCategory;
    }

    internal sealed class PaneCollectionDirectorySerializer
    {
        internal static readonly PaneCollectionDirectorySerializer rootCategory;
    }

    internal sealed class PaneCollectionXmlFileInvoker
    {
        internal static readonly PaneCollectionXmlFileInvoker rootCategory;
    }

    internal sealed class PaneContext
    {
        protected internal static readonly PaneContext rootCategory;
    }

    internal sealed class PaneContextDirectorySerializer
    {
        protected internal static readonly PaneContextDirectorySerializer rootCategory;
    }

    internal sealed class PaneContextXmlFileInvoker
    {
        protected internal static readonly PaneContextXmlFileInvoker rootCategory;
    }

    internal sealed class PaneConverter
    {
        internal static readonly PaneConverter rootCategory;
    }

    internal sealed class PaneConverterDirectorySerializer
    {
        protected internal static readonly PaneConverterDirectorySerializer rootCategory;
    }

    internal sealed class PaneConverterXmlFileInvoker
    {
        protected internal static readonly PaneConverterXmlFileInvoker rootCategory;
    }

    internal sealed class PaneDesigner
    {
        protected internal static readonly PaneDesigner rootCategory;
    }

    internal sealed class PaneDesignerXmlFileInvoker
    {
        internal static readonly PaneDesignerXmlFileInvoker rootCategory;
    }

    internal sealed class PaneDictionary
    {
        /// <summary>
        /// PaneDictionary declares no indexer, so an expression such as
        /// PaneDictionary.rootCategory[key] does not compile.
        /// </summary>
        internal static readonly PaneDictionary rootCategory;
    }

    internal sealed class PaneDictionaryXmlFileInvoker
    {
        protected internal static readonly PaneDictionaryXmlFileInvoker rootCategory;
    }

    internal sealed class PaneEditor
    {
        protected internal static readonly PaneEditor rootCategory;
    }

    internal sealed class PaneEditorDirectorySerializer
    {
        protected internal static readonly PaneEditorDirectorySerializer rootCategory;
    }

    internal sealed class PaneEditorXmlFileInvoker
    {
        protected internal static readonly PaneEditorXmlFileInvoker rootCategory;
    }

    internal sealed class PaneEventArgs
    {
        /// <summary>
        /// PaneEventArgs derives directly from object, not from EventArgs, so it cannot be passed
        /// where an EventArgs is required, such as the second parameter of an EventHandler.
        /// </summary>
        internal static readonly PaneEventArgs rootCategory;
    }

    internal sealed class PaneEventArgsDirectorySerializer
    {
        protected internal static readonly PaneEventArgsDirectorySerializer rootCategory;
    }

    internal sealed class PaneEventArgsXmlFileInvoker
    {
        internal static readonly PaneEventArgsXmlFileInvoker rootCategory;
    }

    internal sealed class PaneFactory
    {
        protected internal static readonly PaneFactory rootCategory;
    }

    internal sealed class PaneFactoryXmlFileInvoker
    {
        protected internal static readonly PaneFactoryXmlFileInvoker rootCategory;
    }

    internal sealed class PaneHelperDirectorySerializer
    {
        protected internal static readonly PaneHelperDirectorySerializer rootCategory;
    }

    internal sealed class PaneHelperXmlFileInvoker
    {
        protected internal static readonly PaneHelperXmlFileInvoker rootCategory;
    }

    internal sealed class PaneInfo
    {
        internal static readonly PaneInfo rootCategory;
    }

    internal sealed class PaneInfoDirectorySerializer
    {
        internal static readonly PaneInfoDirectorySerializer rootCategory;
    }

    internal sealed class PaneInfoXmlFileInvoker
    {
        protected internal static readonly PaneInfoXmlFileInvoker rootCategory;
    }

    internal sealed class PaneInvoker
    {
        internal static readonly PaneInvoker rootCategory;
    }

    internal sealed class PaneInvokerDirectorySerializer
    {
        internal static readonly PaneInvokerDirectorySerializer rootCategory;
    }

    internal sealed class PaneInvokerXmlFileInvoker
    {
        protected internal static readonly PaneInvokerXmlFileInvoker rootCategory;
    }

    internal sealed class PaneLayout
    {
        /// <summary>
        /// PaneLayout.rootCategory as PaneLayout yields null without throwing, since as returns
        /// null for a null operand.
        /// </summary>
        protected internal static readonly PaneLayout rootCategory;
    }

    internal sealed class PaneLayoutDirectorySerializer
    {
        protected internal static readonly PaneLayoutDirectorySerializer rootCategory;
    }

    internal sealed class PaneLayoutXmlFileInvoker
    {
        protected internal static readonly PaneLayoutXmlFileInvoker rootCategory;
    }

    internal sealed class PaneList
    {
        protected internal static readonly PaneList rootCategory;
    }

    internal sealed class PaneListDirectorySerializer
    {
        internal static readonly PaneListDirectorySerializer rootCategory;
    }

    internal sealed class PaneListXmlFileInvoker
    {
        internal static readonly PaneListXmlFileInvoker rootCategory;
    }

    internal sealed class PaneLoader
    {
        /// <summary>
        /// PaneLoader is a reference type with a public parameterless constructor supplied by C#,
        /// so it satisfies a generic constraint of where T : class, new().
        /// </summary>
        internal static readonly PaneLoader rootCategory;
    }

    internal sealed class PaneLoaderDirectorySerializer
    {
        protected internal static readonly PaneLoaderDirectorySerializer rootCategory;
    }

    internal sealed class PaneLoaderXmlFileInvoker
    {
        protected internal static readonly PaneLoaderXmlFileInvoker rootCategory;
    }

    internal sealed class PaneManager
    {
        internal static readonly PaneManager rootCategory;
    }

    internal sealed class PaneManagerDirectorySerializer
    {
        protected internal static readonly PaneManagerDirectorySerializer rootCategory;
    }

    internal sealed class PaneManagerXmlFileInvoker
    {
        protected internal static readonly PaneManagerXmlFileInvoker rootCategory;
    }

    internal sealed class PaneOptions
    {
        protected internal static readonly PaneOptions rootCategory;
    }

    internal sealed class PaneOptionsDirectorySerializer
    {
        protected internal static readonly PaneOptionsDirectorySerializer rootCategory;
    }

    internal sealed class PaneOptionsXmlFileInvoker
    {
        internal static readonly PaneOptionsXmlFileInvoker rootCategory;
    }

    internal sealed class PaneProvider
    {
        protected internal static readonly PaneProvider rootCategory;
    }

    internal sealed class PaneProviderDirectorySerializer
    {
        protected internal static readonly PaneProviderDirectorySerializer rootCategory;
    }

    internal sealed class PaneProviderXmlFileInvoker
    {
        protected internal static readonly PaneProviderXmlFileInvoker rootCategory;
    }

    internal sealed class PaneQueue
    {
        internal static readonly PaneQueue rootCategory;
    }

    internal sealed class PaneQueueDirectorySerializer
    {
        protected internal static readonly PaneQueueDirectorySerializer rootCategory;
    }

    internal sealed class PaneQueueXmlFileInvoker
    {
        internal static readonly PaneQueueXmlFileInvoker rootCategory;
    }

    internal sealed class PaneResolver
    {
        /// <summary>
        /// Writing PaneResolver.rootCategory! only silences nullable warnings; the ! operator
        /// changes nothing at run time, and the value is still null.
        /// </summary>
        protected internal static readonly PaneResolver rootCategory;
    }

    internal sealed class PaneResolverDirectorySerializer
    {
        internal static readonly PaneResolverDirectorySerializer rootCategory;
    }

    internal sealed class PaneResolverXmlFileInvoker
    {
        internal static readonly PaneResolverXmlFileInvoker rootCategory;
    }

    internal sealed class PaneScope
    {
        protected internal static readonly PaneScope rootCategory;
    }

    internal sealed class PaneScopeXmlFileInvoker
    {
        protected internal static readonly PaneScopeXmlFileInvoker rootCategory;
    }

    internal sealed class PaneSerializerDirectorySerializer
    {
        protected internal static readonly PaneSerializerDirectorySerializer rootCategory;
    }

    internal sealed class PaneSerializerXmlFileInvoker
    {
        internal static readonly PaneSerializerXmlFileInvoker rootCategory;
    }

    internal sealed class PaneService
    {
        protected internal static readonly PaneService rootCategory;
    }

    internal sealed class PaneServiceDirectorySerializer
    {
        protected internal static readonly PaneServiceDirectorySerializer rootCategory;
    }

    internal sealed class PaneServiceXmlFileInvoker
    {
        internal static readonly PaneServiceXmlFileInvoker rootCategory;
    }

    internal sealed class PaneSet
    {
        /// <summary>
        /// HashSet&lt;PaneSet&gt; accepts PaneSet.rootCategory as an element because it permits a
        /// single null entry; adding the field twice leaves Count at 1.
        /// </summary>
        internal static readonly PaneSet rootCategory;
    }

    internal sealed class PaneSetDirectorySerializer
    {
        protected internal static readonly PaneSetDirectorySerializer rootCategory;
    }

    internal sealed class PaneSetXmlFileInvoker
    {
        internal static readonly PaneSetXmlFileInvoker rootCategory;
    }

    internal sealed class PaneSettings
    {
        internal static readonly PaneSettings rootCategory;
    }

    internal sealed class PaneSettingsDirectorySerializer
    {
        internal static readonly PaneSettingsDirectorySerializer rootCategory;
    }

    internal sealed class PaneSettingsXmlFileInvoker
    {
        protected internal static readonly PaneSettingsXmlFileInvoker rootCategory;
    }

    internal sealed class PaneSite
    {
        protected internal static readonly PaneSite rootCategory;
    }

    internal sealed class PaneSiteXmlFileInvoker
    {
        protected internal static readonly PaneSiteXmlFileInvoker rootCategory;
    }

    internal sealed class PaneStack
    {
        /// <summary>
        /// A List&lt;PaneStack&gt; given PaneStack.rootCategory three times has Count 3 with every
        /// element null, since List&lt;T&gt; keeps both duplicates and nulls.
        /// </summary>
        protected internal static readonly PaneStack rootCategory;
    }

    internal sealed class PaneStackXmlFileInvoker
    {
        internal static readonly PaneStackXmlFileInvoker rootCategory;
    }

    internal sealed class PaneStream
    {
        protected internal static readonly PaneStream rootCategory;
    }

    internal sealed class PaneStreamXmlFileInvoker
    {
        internal static readonly PaneStreamXmlFileInvoker rootCategory;
    }

    internal sealed class PaneTable
    {
        protected internal static readonly PaneTable rootCategory;
    }

    internal sealed class PaneTableXmlFileInvoker
    {
        internal static readonly PaneTableXmlFileInvoker rootCategory;
    }

    internal sealed class PaneToken
    {
        /// <summary>
        /// PaneToken.rootCategory?.Equals(x) evaluates to a null bool?, so a test written as if
        /// (PaneToken.rootCategory?.Equals(x) == true) takes the false branch.
        /// </summary>
        internal static readonly PaneToken rootCategory;
    }

    internal sealed class PaneTokenXmlFileInvoker
    {
        internal static readonly PaneTokenXmlFileInvoker rootCategory;
    }

    internal sealed class PaneTree
    {
        /// <summary>
        /// typeof(PaneTree) == PaneTree.rootCategory?.GetType() is false, because the right side
        /// evaluates to null rather than to a Type.
        /// </summary>
        protected internal static readonly PaneTree rootCategory;
    }
}
