/*
 * Declares internal sealed DRDModeler types around the DockingPane name, each holding only static
 * readonly fields of its own type. These fields are never assigned and so stay null. The types
 * have no methods, no instance state and no links to one another, so no call order applies.
 * DockingPaneAttributeResourceContext and DockingPaneDesignerResourceContext alone add
 * containerEnabled beside lineSet. Manager, List, Layout and Helper appear out of alphabetical
 * order, and DockingPaneManagerResourceContext sits last, apart from DockingPaneManager;
 * declaration order has no effect on behavior.
 */
namespace DRDModeler
{
    /// <summary>
    /// An unqualified DockingPane inside this namespace refers to this class. It has no children or
    /// layout state, and its lineSet provides no shared pane because it is null.
    /// </summary>
    internal sealed class DockingPane
    {
        internal static readonly DockingPane lineSet;
    }
    internal sealed class DockingPaneAttribute
    {
        protected internal static readonly DockingPaneAttribute lineSet;
    }
    internal sealed class DockingPaneAttributeResourceContext
    {
        internal static readonly DockingPaneAttributeResourceContext lineSet;
        /// <summary>
        /// Both fields here are null. Internal lineSet and protected internal containerEnabled
        /// differ only in the access flags reflection reports, since the sealed class admits no
        /// subclasses.
        /// </summary>
        protected internal static readonly DockingPaneAttributeResourceContext containerEnabled;
    }
    internal sealed class DockingPaneCollection
    {
        protected internal static readonly DockingPaneCollection lineSet;
    }
    internal sealed class DockingPaneCollectionPcitureEditor
    {
        protected internal static readonly DockingPaneCollectionPcitureEditor lineSet;
    }
    internal sealed class DockingPaneCollectionResourceContext
    {
        internal static readonly DockingPaneCollectionResourceContext lineSet;
    }
    internal sealed class DockingPaneContext
    {
        protected internal static readonly DockingPaneContext lineSet;
    }
    internal sealed class DockingPaneContextResourceContext
    {
        protected internal static readonly DockingPaneContextResourceContext lineSet;
    }
    internal sealed class DockingPaneConverter
    {
        internal static readonly DockingPaneConverter lineSet;
    }
    internal sealed class DockingPaneConverterPcitureEditor
    {
        internal static readonly DockingPaneConverterPcitureEditor lineSet;
    }
    internal sealed class DockingPaneConverterResourceContext
    {
        internal static readonly DockingPaneConverterResourceContext lineSet;
    }
    internal sealed class DockingPaneDesigner
    {
        internal static readonly DockingPaneDesigner lineSet;
    }
    internal sealed class DockingPaneDesignerPcitureEditor
    {
        internal static readonly DockingPaneDesignerPcitureEditor lineSet;
    }
    internal sealed class DockingPaneDesignerResourceContext
    {
        internal static readonly DockingPaneDesignerResourceContext lineSet;
        /// <summary>
        /// Second of the two classes in this file with containerEnabled. It and lineSet are
        /// assigned nowhere, so DockingPaneDesignerResourceContext.containerEnabled is null on
        /// every read.
        /// </summary>
        protected internal static readonly DockingPaneDesignerResourceContext containerEnabled;
    }
    internal sealed class DockingPaneDictionary
    {
        protected internal static readonly DockingPaneDictionary lineSet;
    }
    internal sealed class DockingPaneDictionaryResourceContext
    {
        internal static readonly DockingPaneDictionaryResourceContext lineSet;
    }
    internal sealed class DockingPaneEditor
    {
        protected internal static readonly DockingPaneEditor lineSet;
    }
    internal sealed class DockingPaneEditorResourceContext
    {
        internal static readonly DockingPaneEditorResourceContext lineSet;
    }
    internal sealed class DockingPaneEventArgs
    {
        protected internal static readonly DockingPaneEventArgs lineSet;
    }
    internal sealed class DockingPaneEventArgsPcitureEditor
    {
        protected internal static readonly DockingPaneEventArgsPcitureEditor lineSet;
    }
    internal sealed class DockingPaneEventArgsResourceContext
    {
        protected internal static readonly DockingPaneEventArgsResourceContext lineSet;
    }
    internal sealed class DockingPaneFactory
    {
        internal static readonly DockingPaneFactory lineSet;
    }
    internal sealed class DockingPaneFactoryPcitureEditor
    {
        protected internal static readonly DockingPaneFactoryPcitureEditor lineSet;
    }
    internal sealed class DockingPaneFactoryResourceContext
    {
        protected internal static readonly DockingPaneFactoryResourceContext lineSet;
    }
    /// <summary>
    /// Unrelated to DockingPaneManagerResourceContext at the end of the file despite the shared
    /// prefix. Each class has its own lineSet, and both are null.
    /// </summary>
    internal sealed class DockingPaneManager
    {
        internal static readonly DockingPaneManager lineSet;
    }
    internal sealed class DockingPaneList
    {
        internal static readonly DockingPaneList lineSet;
    }
    internal sealed class DockingPaneListResourceContext
    {
        protected internal static readonly DockingPaneListResourceContext lineSet;
    }
    internal sealed class DockingPaneLayout
    {
        internal static readonly DockingPaneLayout lineSet;
    }
    internal sealed class DockingPaneLayoutResourceContext
    {
        internal static readonly DockingPaneLayoutResourceContext lineSet;
    }
    internal sealed class DockingPaneHelper
    {
        protected internal static readonly DockingPaneHelper lineSet;
    }
    internal sealed class DockingPaneHelperPcitureEditor
    {
        internal static readonly DockingPaneHelperPcitureEditor lineSet;
    }
    internal sealed class DockingPaneHelperResourceContext
    {
        internal static readonly DockingPaneHelperResourceContext lineSet;
    }
    internal sealed class DockingPaneInfo
    {
        internal static readonly DockingPaneInfo lineSet;
    }
    internal sealed class DockingPaneInfoResourceContext
    {
        internal static readonly DockingPaneInfoResourceContext lineSet;
    }
    internal sealed class DockingPaneInvoker
    {
        protected internal static readonly DockingPaneInvoker lineSet;
    }
    internal sealed class DockingPaneInvokerResourceContext
    {
        protected internal static readonly DockingPaneInvokerResourceContext lineSet;
    }
    internal sealed class DockingPaneLoader
    {
        internal static readonly DockingPaneLoader lineSet;
    }
    internal sealed class DockingPaneLoaderPcitureEditor
    {
        protected internal static readonly DockingPaneLoaderPcitureEditor lineSet;
    }
    internal sealed class DockingPaneLoaderResourceContext
    {
        protected internal static readonly DockingPaneLoaderResourceContext lineSet;
    }
    internal sealed class DockingPaneManagerResourceContext
    {
        /// <summary>
        /// Has no initializer, so null, the default for a reference-type field, is its only value.
        /// </summary>
        internal static readonly DockingPaneManagerResourceContext lineSet;
    }
}
