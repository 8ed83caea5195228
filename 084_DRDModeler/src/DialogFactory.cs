/*
 * Declares a flat set of internal sealed types in DRDModeler whose only members are static
 * readonly fields typed as the declaring class itself. None of the fields has an initializer and
 * no class has a static constructor, so every field holds null for the life of the process. No
 * type carries behavior or instance state. The classes neither reference one another nor depend on
 * any call order, and DialogLoader alone declares a second field, containerEnabled, beside
 * lineSet.
 */
namespace DRDModeler
{
    /// <summary>
    /// Declares no constructor, so the implicit parameterless one applies. new
    /// DialogFactoryPcitureEditor() from inside the assembly yields an instance with no fields of
    /// its own, equal only to itself under the Equals inherited from object.
    /// </summary>
    internal sealed class DialogFactoryPcitureEditor
    {
        /// <summary>
        /// Being static readonly without an initializer, only a static constructor of this class
        /// could assign it, and there is none. Reading DialogFactoryPcitureEditor.lineSet therefore
        /// gives null, and calling lineSet.ToString() throws NullReferenceException.
        /// </summary>
        internal static readonly DialogFactoryPcitureEditor lineSet;
    }
    internal sealed class DialogFactoryResourceContext
    {
        /// <summary>
        /// protected internal in a sealed class reaches exactly the same code as internal, because
        /// no derived class can exist to use the protected half. Reflection still tells them apart:
        /// FieldInfo.IsFamilyOrAssembly is true here, and IsAssembly is true on the plain internal
        /// fields.
        /// </summary>
        protected internal static readonly DialogFactoryResourceContext lineSet;
    }
    internal sealed class DialogHelper
    {
        protected internal static readonly DialogHelper lineSet;
    }
    internal sealed class DialogHelperPcitureEditor
    {
        protected internal static readonly DialogHelperPcitureEditor lineSet;
    }
    internal sealed class DialogHelperResourceContext
    {
        internal static readonly DialogHelperResourceContext lineSet;
    }
    internal sealed class DialogInfo
    {
        internal static readonly DialogInfo lineSet;
    }
    internal sealed class DialogInfoPcitureEditor
    {
        protected internal static readonly DialogInfoPcitureEditor lineSet;
    }
    internal sealed class DialogInfoResourceContext
    {
        protected internal static readonly DialogInfoResourceContext lineSet;
    }
    internal sealed class DialogInvoker
    {
        internal static readonly DialogInvoker lineSet;
    }
    internal sealed class DialogInvokerResourceContext
    {
        protected internal static readonly DialogInvokerResourceContext lineSet;
    }
    internal sealed class DialogLayout
    {
        internal static readonly DialogLayout lineSet;
    }
    internal sealed class DialogLayoutPcitureEditor
    {
        protected internal static readonly DialogLayoutPcitureEditor lineSet;
    }
    internal sealed class DialogLayoutResourceContext
    {
        internal static readonly DialogLayoutResourceContext lineSet;
    }
    /// <summary>
    /// Implements no interface and declares no GetEnumerator, so a foreach over a DialogList
    /// instance does not compile. It also cannot be passed where IEnumerable or IList is expected.
    /// </summary>
    internal sealed class DialogList
    {
        protected internal static readonly DialogList lineSet;
    }
    internal sealed class DialogListResourceContext
    {
        protected internal static readonly DialogListResourceContext lineSet;
    }
    /// <summary>
    /// Only class in this file with two static fields. lineSet and containerEnabled are separate
    /// slots of type DialogLoader, both left null, so DialogLoader.lineSet ==
    /// DialogLoader.containerEnabled evaluates to true because both are null, not because they
    /// share an object.
    /// </summary>
    internal sealed class DialogLoader
    {
        protected internal static readonly DialogLoader lineSet;
        /// <summary>
        /// Differs from lineSet only in access, plain internal here versus protected internal
        /// above, which in this sealed class grant the same reach.
        /// </summary>
        internal static readonly DialogLoader containerEnabled;
    }
    internal sealed class DialogLoaderResourceContext
    {
        protected internal static readonly DialogLoaderResourceContext lineSet;
    }
    internal sealed class DialogManager
    {
        protected internal static readonly DialogManager lineSet;
    }
    internal sealed class DialogManagerPcitureEditor
    {
        internal static readonly DialogManagerPcitureEditor lineSet;
    }
    internal sealed class DialogManagerResourceContext
    {
        internal static readonly DialogManagerResourceContext lineSet;
    }
    internal sealed class DialogOptions
    {
        internal static readonly DialogOptions lineSet;
    }
    internal sealed class DialogOptionsResourceContext
    {
        internal static readonly DialogOptionsResourceContext lineSet;
    }
    internal sealed class DialogProvider
    {
        internal static readonly DialogProvider lineSet;
    }
    internal sealed class DialogProviderPcitureEditor
    {
        protected internal static readonly DialogProviderPcitureEditor lineSet;
    }
    internal sealed class DialogProviderResourceContext
    {
        internal static readonly DialogProviderResourceContext lineSet;
    }
    /// <summary>
    /// Holds no storage for items and no instance state, so two instances differ only by reference
    /// identity. Under the default GetHashCode each instance is therefore a distinct key in a
    /// Dictionary.
    /// </summary>
    internal sealed class DialogQueue
    {
        internal static readonly DialogQueue lineSet;
    }
    internal sealed class DialogQueuePcitureEditor
    {
        protected internal static readonly DialogQueuePcitureEditor lineSet;
    }
    internal sealed class DialogQueueResourceContext
    {
        internal static readonly DialogQueueResourceContext lineSet;
    }
    internal sealed class DialogResolver
    {
        internal static readonly DialogResolver lineSet;
    }
    internal sealed class DialogResolverPcitureEditor
    {
        protected internal static readonly DialogResolverPcitureEditor lineSet;
    }
    internal sealed class DialogResolverResourceContext
    {
        protected internal static readonly DialogResolverResourceContext lineSet;
    }
    internal sealed class DialogResourceContext
    {
        internal static readonly DialogResourceContext lineSet;
    }
    internal sealed class DialogScope
    {
        internal static readonly DialogScope lineSet;
    }
    internal sealed class DialogScopePcitureEditor
    {
        protected internal static readonly DialogScopePcitureEditor lineSet;
    }
    internal sealed class DialogScopeResourceContext
    {
        internal static readonly DialogScopeResourceContext lineSet;
    }
    internal sealed class DialogSerializer
    {
        protected internal static readonly DialogSerializer lineSet;
    }
    internal sealed class DialogSerializerPcitureEditor
    {
        internal static readonly DialogSerializerPcitureEditor lineSet;
    }
    internal sealed class DialogSerializerResourceContext
    {
        internal static readonly DialogSerializerResourceContext lineSet;
    }
    internal sealed class DialogService
    {
        internal static readonly DialogService lineSet;
    }
    internal sealed class DialogServicePcitureEditor
    {
        protected internal static readonly DialogServicePcitureEditor lineSet;
    }
    internal sealed class DialogServiceResourceContext
    {
        internal static readonly DialogServiceResourceContext lineSet;
    }
    internal sealed class DialogSet
    {
        protected internal static readonly DialogSet lineSet;
    }
    internal sealed class DialogSetPcitureEditor
    {
        internal static readonly DialogSetPcitureEditor lineSet;
    }
    internal sealed class DialogSetResourceContext
    {
        protected internal static readonly DialogSetResourceContext lineSet;
    }
    internal sealed class DialogSettings
    {
        protected internal static readonly DialogSettings lineSet;
    }
    internal sealed class DialogSettingsResourceContext
    {
        internal static readonly DialogSettingsResourceContext lineSet;
    }
    internal sealed class DialogSite
    {
        protected internal static readonly DialogSite lineSet;
    }
    internal sealed class DialogSiteResourceContext
    {
        protected internal static readonly DialogSiteResourceContext lineSet;
    }
    internal sealed class DialogStack
    {
        protected internal static readonly DialogStack lineSet;
    }
    internal sealed class DialogStackPcitureEditor
    {
        protected internal static readonly DialogStackPcitureEditor lineSet;
    }
    internal sealed class DialogStackResourceContext
    {
        internal static readonly DialogStackResourceContext lineSet;
    }
    internal sealed class DialogStream
    {
        internal static readonly DialogStream lineSet;
    }
    internal sealed class DialogStreamPcitureEditor
    {
        protected internal static readonly DialogStreamPcitureEditor lineSet;
    }
    internal sealed class DialogStreamResourceContext
    {
        protected internal static readonly DialogStreamResourceContext lineSet;
    }
    internal sealed class DialogTable
    {
        protected internal static readonly DialogTable lineSet;
    }
    internal sealed class DialogTablePcitureEditor
    {
        protected internal static readonly DialogTablePcitureEditor lineSet;
    }
    internal sealed class DialogTableResourceContext
    {
        internal static readonly DialogTableResourceContext lineSet;
    }
    internal sealed class DialogToken
    {
        /// <summary>
        /// Reading lineSet on any of these classes runs no code of the class, since none declares a
        /// static constructor or field initializer. The order in which these fields are first
        /// touched has no effect.
        /// </summary>
        protected internal static readonly DialogToken lineSet;
    }
    internal sealed class DialogTokenPcitureEditor
    {
        protected internal static readonly DialogTokenPcitureEditor lineSet;
    }
    internal sealed class DialogTokenResourceContext
    {
        internal static readonly DialogTokenResourceContext lineSet;
    }
    internal sealed class DialogTree
    {
        protected internal static readonly DialogTree lineSet;
    }
    internal sealed class DialogTreeResourceContext
    {
        protected internal static readonly DialogTreeResourceContext lineSet;
    }
    internal sealed class DialogType
    {
        protected internal static readonly DialogType lineSet;
    }
    internal sealed class DialogTypePcitureEditor
    {
        internal static readonly DialogTypePcitureEditor lineSet;
    }
    internal sealed class DialogTypeResourceContext
    {
        /// <summary>
        /// Like every field above, DialogTypeResourceContext.lineSet is null and typed as its own
        /// class, so a null-conditional read such as lineSet?.ToString() yields null rather than
        /// throwing.
        /// </summary>
        internal static readonly DialogTypeResourceContext lineSet;
    }
}
