/*
 * Declares a long, flat set of internal sealed classes in PrideZa.SMember, each holding exactly
 * one static readonly field named variableCount whose type is the class itself. None of the fields
 * has an initializer, and no class declares a static constructor or any other member, so every
 * field keeps its default null for the life of the program. No class refers to another, and none
 * shares state with another, so no order of calls or declarations matters. Code elsewhere can only
 * read these null fields, compare them, or create empty instances through the implicit
 * constructor. Some fields are internal and others protected internal; in a sealed class both give
 * the same reach.
 */
namespace PrideZa.SMember
{
    /// <summary>
    /// Sealed, so no type can derive from it. With no declared constructor it gets an implicit
    /// public parameterless one, capped by the internal class, so new OutlineStackToolbarStack()
    /// yields an object carrying no instance fields.
    /// </summary>
    internal sealed class OutlineStackToolbarStack
    {
        /// <summary>
        /// Holds a reference typed as its own class, not a number, whatever the name suggests. With
        /// no initializer it reads as null, so OutlineStackToolbarStack.variableCount == null
        /// evaluates to true.
        /// </summary>
        internal static readonly OutlineStackToolbarStack variableCount;
    }

    internal sealed class PartitionStackToolbarStack
    {
        /// <summary>
        /// protected internal on a member of a sealed class reaches exactly the code plain internal
        /// reaches. The protected half only adds derived classes, and sealing rules those out, so
        /// the mix of both modifiers across these classes changes nobody's access.
        /// </summary>
        protected internal static readonly PartitionStackToolbarStack variableCount;
    }

    internal sealed class OutlineCollectionToolbarStack
    {
        protected internal static readonly OutlineCollectionToolbarStack variableCount;
    }

    internal sealed class PartitionDictionaryToolbarStack
    {
        /// <summary>
        /// readonly lets only an initializer on this declaration or a static constructor of this
        /// same class assign it. Neither exists, and the class is not partial, so no other
        /// declaration can add one and the field stays null.
        /// </summary>
        internal static readonly PartitionDictionaryToolbarStack variableCount;
    }

    internal sealed class PartitionListToolbarStack
    {
        internal static readonly PartitionListToolbarStack variableCount;
    }

    internal sealed class PackageAttributeToolbarStack
    {
        internal static readonly PackageAttributeToolbarStack variableCount;
    }

    internal sealed class PackageResolverToolbarStack
    {
        /// <summary>
        /// Calling an instance member through the field, as in
        /// PackageResolverToolbarStack.variableCount.ToString(), throws NullReferenceException
        /// because the stored reference is null.
        /// </summary>
        protected internal static readonly PackageResolverToolbarStack variableCount;
    }

    internal sealed class PartitionEventArgsToolbarStack
    {
        internal static readonly PartitionEventArgsToolbarStack variableCount;
    }

    internal sealed class PaneSerializerToolbarStack
    {
        internal static readonly PaneSerializerToolbarStack variableCount;
    }

    internal sealed class OutlineOptionsToolbarStack
    {
        /// <summary>
        /// The null-conditional form OutlineOptionsToolbarStack.variableCount?.ToString() evaluates
        /// to null instead of throwing, since ?. stops at the null reference.
        /// </summary>
        internal static readonly OutlineOptionsToolbarStack variableCount;
    }

    internal sealed class PartitionProviderToolbarStack
    {
        protected internal static readonly PartitionProviderToolbarStack variableCount;
    }

    internal sealed class PackageInvokerToolbarStack
    {
        internal static readonly PackageInvokerToolbarStack variableCount;
    }

    internal sealed class PageOptionsToolbarStack
    {
        protected internal static readonly PageOptionsToolbarStack variableCount;
    }

    /// <summary>
    /// internal confines the class, and with it the field, to its own assembly and any friend
    /// assemblies; other assemblies cannot name it.
    /// </summary>
    internal sealed class PaneTreeToolbarStack
    {
        internal static readonly PaneTreeToolbarStack variableCount;
    }

    internal sealed class PackageTypeToolbarStack
    {
        /// <summary>
        /// A type pattern such as PackageTypeToolbarStack.variableCount is PackageTypeToolbarStack
        /// is false, because a null reference never matches a type pattern even when its declared
        /// type agrees.
        /// </summary>
        internal static readonly PackageTypeToolbarStack variableCount;
    }

    internal sealed class OutlineContextToolbarStack
    {
        protected internal static readonly OutlineContextToolbarStack variableCount;
    }

    internal sealed class PaneContextToolbarStack
    {
        protected internal static readonly PaneContextToolbarStack variableCount;
    }

    internal sealed class PageEventArgsToolbarStack
    {
        /// <summary>
        /// The stored value equals default(PageEventArgsToolbarStack); both are null, so comparing
        /// the field with default gives true.
        /// </summary>
        internal static readonly PageEventArgsToolbarStack variableCount;
    }

    internal sealed class PartitionQueueToolbarStack
    {
        protected internal static readonly PartitionQueueToolbarStack variableCount;
    }

    internal sealed class PartitionConverterToolbarStack
    {
        internal static readonly PartitionConverterToolbarStack variableCount;
    }

    internal sealed class PaneInvokerToolbarStack
    {
        protected internal static readonly PaneInvokerToolbarStack variableCount;
    }

    internal sealed class PackageSerializerToolbarStack
    {
        /// <summary>
        /// Static fields belong to the type, not to objects, so after any number of new
        /// PackageSerializerToolbarStack() calls this field still reads null.
        /// </summary>
        internal static readonly PackageSerializerToolbarStack variableCount;
    }

    internal sealed class PartitionInvokerToolbarStack
    {
        protected internal static readonly PartitionInvokerToolbarStack variableCount;
    }

    internal sealed class PackageConverterToolbarStack
    {
        internal static readonly PackageConverterToolbarStack variableCount;
    }

    /// <summary>
    /// The class overrides nothing from object, so Equals and == between two instances compare
    /// references. Two separate new PageContextToolbarStack() objects compare unequal, and an
    /// instance equals only itself.
    /// </summary>
    internal sealed class PageContextToolbarStack
    {
        protected internal static readonly PageContextToolbarStack variableCount;
    }

    internal sealed class PcitureAttributeToolbarStack
    {
        /// <summary>
        /// nameof(PcitureAttributeToolbarStack.variableCount) becomes the constant text
        /// variableCount at compile time and never reads the null value.
        /// </summary>
        protected internal static readonly PcitureAttributeToolbarStack variableCount;
    }

    internal sealed class PcitureHelperToolbarStack
    {
        internal static readonly PcitureHelperToolbarStack variableCount;
    }

    internal sealed class OutlineAttributeToolbarStack
    {
        protected internal static readonly OutlineAttributeToolbarStack variableCount;
    }

    internal sealed class PartitionEditorToolbarStack
    {
        /// <summary>
        /// Through reflection, this protected internal field's FieldInfo reports IsFamilyOrAssembly
        /// as true, the flag that marks that access level.
        /// </summary>
        protected internal static readonly PartitionEditorToolbarStack variableCount;
    }

    internal sealed class PaneServiceToolbarStack
    {
        /// <summary>
        /// As a plain internal field, its FieldInfo reports IsAssembly as true. IsInitOnly is true
        /// as well, which is how reflection marks a readonly field that can be set only during type
        /// initialization.
        /// </summary>
        internal static readonly PaneServiceToolbarStack variableCount;
    }

    internal sealed class OutlineServiceToolbarStack
    {
        protected internal static readonly OutlineServiceToolbarStack variableCount;
    }

    internal sealed class PackageLayoutToolbarStack
    {
        protected internal static readonly PackageLayoutToolbarStack variableCount;
    }

    internal sealed class PaneDictionaryToolbarStack
    {
        /// <summary>
        /// Writing PaneDictionaryToolbarStack.variableCount = new PaneDictionaryToolbarStack()
        /// anywhere does not compile, since a static readonly field may be assigned only in its
        /// initializer or its class's static constructor.
        /// </summary>
        protected internal static readonly PaneDictionaryToolbarStack variableCount;
    }

    internal sealed class PathHelperToolbarStack
    {
        protected internal static readonly PathHelperToolbarStack variableCount;
    }

    internal sealed class PackageOptionsToolbarStack
    {
        protected internal static readonly PackageOptionsToolbarStack variableCount;
    }

    internal sealed class OptionsToolbarStack
    {
        /// <summary>
        /// A static field is reached through the type name; writing instance.variableCount on an
        /// OptionsToolbarStack object does not compile in C#, so instances give no path to it.
        /// </summary>
        internal static readonly OptionsToolbarStack variableCount;
    }

    internal sealed class PathCollectionToolbarStack
    {
        protected internal static readonly PathCollectionToolbarStack variableCount;
    }

    internal sealed class PageFactoryToolbarStack
    {
        internal static readonly PageFactoryToolbarStack variableCount;
    }

    internal sealed class PcitureListToolbarStack
    {
        /// <summary>
        /// Passing this field as a ref or out argument, for example to Interlocked.Exchange, does
        /// not compile outside a static constructor. Passing it as an in argument is allowed,
        /// because that cannot write it.
        /// </summary>
        internal static readonly PcitureListToolbarStack variableCount;
    }

    internal sealed class OptionsScopeToolbarStack
    {
        protected internal static readonly OptionsScopeToolbarStack variableCount;
    }

    internal sealed class PluginInvokerToolbarStack
    {
        protected internal static readonly PluginInvokerToolbarStack variableCount;
    }

    internal sealed class PageScopeToolbarStack
    {
        /// <summary>
        /// PageScopeToolbarStack.variableCount ?? new PageScopeToolbarStack() always takes the
        /// right side because the left is null, so two such evaluations return two distinct
        /// objects, not one shared instance.
        /// </summary>
        internal static readonly PageScopeToolbarStack variableCount;
    }

    internal sealed class PackageStreamToolbarStack
    {
        internal static readonly PackageStreamToolbarStack variableCount;
    }

    internal sealed class PaneLoaderToolbarStack
    {
        internal static readonly PaneLoaderToolbarStack variableCount;
    }

    internal sealed class OutlineListToolbarStack
    {
        /// <summary>
        /// lock (OutlineListToolbarStack.variableCount) throws ArgumentNullException at run time,
        /// since the lock statement hands the null reference to Monitor.Enter.
        /// </summary>
        protected internal static readonly OutlineListToolbarStack variableCount;
    }

    internal sealed class OutlineHelperToolbarStack
    {
        internal static readonly OutlineHelperToolbarStack variableCount;
    }

    internal sealed class PluginAttributeToolbarStack
    {
        internal static readonly PluginAttributeToolbarStack variableCount;
    }

    internal sealed class PageConverterToolbarStack
    {
        /// <summary>
        /// PageConverterToolbarStack.variableCount ?? throw new InvalidOperationException() throws
        /// on every evaluation, because the left operand is always null.
        /// </summary>
        protected internal static readonly PageConverterToolbarStack variableCount;
    }

    internal sealed class PageAttributeToolbarStack
    {
        internal static readonly PageAttributeToolbarStack variableCount;
    }

    internal sealed class PartitionTokenToolbarStack
    {
        protected internal static readonly PartitionTokenToolbarStack variableCount;
    }

    internal sealed class PartitionInfoToolbarStack
    {
        /// <summary>
        /// object.ReferenceEquals(PartitionInfoToolbarStack.variableCount,
        /// OptionsSetToolbarStack.variableCount) returns true: both sides are null, even though the
        /// two types are unrelated.
        /// </summary>
        internal static readonly PartitionInfoToolbarStack variableCount;
    }

    internal sealed class PaneLayoutToolbarStack
    {
        protected internal static readonly PaneLayoutToolbarStack variableCount;
    }

    internal sealed class OutlineLayoutToolbarStack
    {
        internal static readonly OutlineLayoutToolbarStack variableCount;
    }

    internal sealed class PaneQueueToolbarStack
    {
        /// <summary>
        /// Casting null succeeds for any reference type, so
        /// (OptionsSerializerToolbarStack)(object)PaneQueueToolbarStack.variableCount yields null
        /// without throwing.
        /// </summary>
        protected internal static readonly PaneQueueToolbarStack variableCount;
    }

    /// <summary>
    /// None of these classes derives from another, so casting a real instance through object to a
    /// different class, as (OptionsSerializerToolbarStack)(object)new PaneQueueToolbarStack(),
    /// throws InvalidCastException, unlike the null cast.
    /// </summary>
    internal sealed class OptionsSerializerToolbarStack
    {
        protected internal static readonly OptionsSerializerToolbarStack variableCount;
    }

    internal sealed class OptionsServiceToolbarStack
    {
        protected internal static readonly OptionsServiceToolbarStack variableCount;
    }

    internal sealed class OptionsSetToolbarStack
    {
        internal static readonly OptionsSetToolbarStack variableCount;
    }

    internal sealed class OptionsSettingsToolbarStack
    {
        /// <summary>
        /// An array such as new OptionsSettingsToolbarStack[3] starts with three null elements, the
        /// same value this field holds, since reference-type slots default to null.
        /// </summary>
        protected internal static readonly OptionsSettingsToolbarStack variableCount;
    }

    internal sealed class OptionsSiteToolbarStack
    {
        internal static readonly OptionsSiteToolbarStack variableCount;
    }

    internal sealed class OptionsStackToolbarStack
    {
        protected internal static readonly OptionsStackToolbarStack variableCount;
    }

    internal sealed class OptionsStreamToolbarStack
    {
        /// <summary>
        /// typeof(OptionsStreamToolbarStack).GetField("variableCount", BindingFlags.Static |
        /// BindingFlags.NonPublic) finds this field, since internal counts as non-public, and
        /// GetValue(null) on it returns null.
        /// </summary>
        internal static readonly OptionsStreamToolbarStack variableCount;
    }

    internal sealed class OptionsTableToolbarStack
    {
        protected internal static readonly OptionsTableToolbarStack variableCount;
    }

    internal sealed class OptionsTokenToolbarStack
    {
        protected internal static readonly OptionsTokenToolbarStack variableCount;
    }

    /// <summary>
    /// typeof(OptionsTreeToolbarStack).IsSealed is true, and BaseType is typeof(object) because no
    /// base class is declared.
    /// </summary>
    internal sealed class OptionsTreeToolbarStack
    {
        internal static readonly OptionsTreeToolbarStack variableCount;
    }

    internal sealed class OptionsTypeToolbarStack
    {
        protected internal static readonly OptionsTypeToolbarStack variableCount;
    }

    internal sealed class OutlineConverterToolbarStack
    {
        protected internal static readonly OutlineConverterToolbarStack variableCount;
    }

    internal sealed class OutlineDesignerToolbarStack
    {
        /// <summary>
        /// A guard such as if (OutlineDesignerToolbarStack.variableCount != null) never enters its
        /// body, since the field holds nothing but null.
        /// </summary>
        internal static readonly OutlineDesignerToolbarStack variableCount;
    }

    internal sealed class OutlineDictionaryToolbarStack
    {
        protected internal static readonly OutlineDictionaryToolbarStack variableCount;
    }

    internal sealed class OutlineEditorToolbarStack
    {
        protected internal static readonly OutlineEditorToolbarStack variableCount;
    }

    internal sealed class OutlineEventArgsToolbarStack
    {
        /// <summary>
        /// OutlineEventArgsToolbarStack.variableCount is not null evaluates to false, and is null
        /// to true, on every read.
        /// </summary>
        internal static readonly OutlineEventArgsToolbarStack variableCount;
    }

    internal sealed class OutlineFactoryToolbarStack
    {
        internal static readonly OutlineFactoryToolbarStack variableCount;
    }

    internal sealed class OutlineInfoToolbarStack
    {
        protected internal static readonly OutlineInfoToolbarStack variableCount;
    }

    internal sealed class OutlineInvokerToolbarStack
    {
        /// <summary>
        /// Being static, this is one slot per type, shared by all threads and all instances; code
        /// reads it as OutlineInvokerToolbarStack.variableCount with no object needed.
        /// </summary>
        internal static readonly OutlineInvokerToolbarStack variableCount;
    }

    internal sealed class OutlineLoaderToolbarStack
    {
        protected internal static readonly OutlineLoaderToolbarStack variableCount;
    }

    internal sealed class OutlineManagerToolbarStack
    {
        internal static readonly OutlineManagerToolbarStack variableCount;
    }

    /// <summary>
    /// The field's type names the class itself, so renaming the class means changing the field's
    /// type in the same declaration. Renaming one without the other leaves the field pointing at a
    /// type name that no longer exists.
    /// </summary>
    internal sealed class OutlineProviderToolbarStack
    {
        internal static readonly OutlineProviderToolbarStack variableCount;
    }

    internal sealed class OutlineQueueToolbarStack
    {
        internal static readonly OutlineQueueToolbarStack variableCount;
    }

    internal sealed class OutlineResolverToolbarStack
    {
        internal static readonly OutlineResolverToolbarStack variableCount;
    }

    /// <summary>
    /// Because the class is sealed, any non-null variable of this type refers to an object whose
    /// GetType() equals typeof(OutlineScopeToolbarStack) exactly; no subclass instance can stand
    /// in.
    /// </summary>
    internal sealed class OutlineScopeToolbarStack
    {
        internal static readonly OutlineScopeToolbarStack variableCount;
    }

    internal sealed class OutlineSerializerToolbarStack
    {
        protected internal static readonly OutlineSerializerToolbarStack variableCount;
    }

    internal sealed class OutlineSetToolbarStack
    {
        internal static readonly OutlineSetToolbarStack variableCount;
    }

    internal sealed class OutlineSettingsToolbarStack
    {
        /// <summary>
        /// Reading the field runs no user code during type initialization: the class has neither a
        /// static constructor nor a field initializer, so the first access just yields the default
        /// null.
        /// </summary>
        protected internal static readonly OutlineSettingsToolbarStack variableCount;
    }

    internal sealed class OutlineSiteToolbarStack
    {
        protected internal static readonly OutlineSiteToolbarStack variableCount;
    }

    internal sealed class OutlineStreamToolbarStack
    {
        protected internal static readonly OutlineStreamToolbarStack variableCount;
    }

    internal sealed class OutlineTableToolbarStack
    {
        /// <summary>
        /// Since the field is null it roots no object, so any OutlineTableToolbarStack instances
        /// created elsewhere become collectable as soon as nothing else refers to them.
        /// </summary>
        protected internal static readonly OutlineTableToolbarStack variableCount;
    }

    internal sealed class OutlineTokenToolbarStack
    {
        protected internal static readonly OutlineTokenToolbarStack variableCount;
    }

    /// <summary>
    /// OutlineToolbarStack, like PaneToolbarStack, PartitionToolbarStack and OptionsToolbarStack
    /// here, puts only a prefix before the shared suffix. The prefix-only names PageToolbarStack,
    /// PathToolbarStack, PcitureToolbarStack and PackageToolbarStack live in the other file and
    /// cannot be declared here too.
    /// </summary>
    internal sealed class OutlineToolbarStack
    {
        protected internal static readonly OutlineToolbarStack variableCount;
    }

    internal sealed class OutlineTreeToolbarStack
    {
        protected internal static readonly OutlineTreeToolbarStack variableCount;
    }

    internal sealed class OutlineTypeToolbarStack
    {
        protected internal static readonly OutlineTypeToolbarStack variableCount;
    }

    internal sealed class PackageCollectionToolbarStack
    {
        /// <summary>
        /// Adding the field's value to a List&lt;PackageCollectionToolbarStack&gt; is allowed and
        /// stores a null element: an empty list's Count goes from 0 to 1.
        /// </summary>
        internal static readonly PackageCollectionToolbarStack variableCount;
    }

    internal sealed class PackageContextToolbarStack
    {
        internal static readonly PackageContextToolbarStack variableCount;
    }

    internal sealed class PackageDesignerToolbarStack
    {
        protected internal static readonly PackageDesignerToolbarStack variableCount;
    }

    internal sealed class PackageDictionaryToolbarStack
    {
        /// <summary>
        /// A HashSet&lt;PackageDictionaryToolbarStack&gt; accepts null once. Adding this field's
        /// value returns true the first time and false the second, leaving Count at 1.
        /// </summary>
        protected internal static readonly PackageDictionaryToolbarStack variableCount;
    }

    internal sealed class PackageEditorToolbarStack
    {
        protected internal static readonly PackageEditorToolbarStack variableCount;
    }

    internal sealed class PackageEventArgsToolbarStack
    {
        protected internal static readonly PackageEventArgsToolbarStack variableCount;
    }

    internal sealed class PackageFactoryToolbarStack
    {
        /// <summary>
        /// Using the field's value as a key in a Dictionary&lt;PackageFactoryToolbarStack, int&gt;
        /// throws ArgumentNullException, since that dictionary rejects null keys; storing it as a
        /// value is accepted.
        /// </summary>
        protected internal static readonly PackageFactoryToolbarStack variableCount;
    }

    internal sealed class PackageHelperToolbarStack
    {
        internal static readonly PackageHelperToolbarStack variableCount;
    }

    internal sealed class PackageInfoToolbarStack
    {
        internal static readonly PackageInfoToolbarStack variableCount;
    }

    internal sealed class PackageListToolbarStack
    {
        /// <summary>
        /// An object initializer such as new PackageListToolbarStack { variableCount = ... } does
        /// not compile, because initializers set only instance members and this field is static.
        /// </summary>
        internal static readonly PackageListToolbarStack variableCount;
    }

    internal sealed class PackageLoaderToolbarStack
    {
        protected internal static readonly PackageLoaderToolbarStack variableCount;
    }

    internal sealed class PackageManagerToolbarStack
    {
        protected internal static readonly PackageManagerToolbarStack variableCount;
    }

    /// <summary>
    /// Activator.CreateInstance(typeof(PackageProviderToolbarStack)) succeeds because the implicit
    /// parameterless constructor is public; the returned object leaves this static field null.
    /// </summary>
    internal sealed class PackageProviderToolbarStack
    {
        protected internal static readonly PackageProviderToolbarStack variableCount;
    }

    internal sealed class PackageQueueToolbarStack
    {
        protected internal static readonly PackageQueueToolbarStack variableCount;
    }

    internal sealed class PackageScopeToolbarStack
    {
        internal static readonly PackageScopeToolbarStack variableCount;
    }

    internal sealed class PackageServiceToolbarStack
    {
        protected internal static readonly PackageServiceToolbarStack variableCount;
    }

    /// <summary>
    /// Same one-field shape despite the DockingPaneLayout suffix. It sits beside
    /// PackageSetToolbarStack below, and the differing suffix keeps the two names distinct within
    /// the namespace.
    /// </summary>
    internal sealed class PackageSetDockingPaneLayout
    {
        protected internal static readonly PackageSetDockingPaneLayout variableCount;
    }

    internal sealed class PackageSetToolbarStack
    {
        internal static readonly PackageSetToolbarStack variableCount;
    }

    internal sealed class PackageSettingsToolbarStack
    {
        protected internal static readonly PackageSettingsToolbarStack variableCount;
    }

    internal sealed class PackageSiteToolbarStack
    {
        /// <summary>
        /// typeof(PackageSiteToolbarStack).GetFields(BindingFlags.Static | BindingFlags.NonPublic)
        /// returns exactly one field, this one. The same call with BindingFlags.Instance |
        /// BindingFlags.Public | BindingFlags.NonPublic returns an empty array, as the class
        /// declares no instance state.
        /// </summary>
        protected internal static readonly PackageSiteToolbarStack variableCount;
    }

    internal sealed class PackageStackToolbarStack
    {
        protected internal static readonly PackageStackToolbarStack variableCount;
    }

    internal sealed class PackageTableToolbarStack
    {
        protected internal static readonly PackageTableToolbarStack variableCount;
    }

    internal sealed class PackageTokenToolbarStack
    {
        /// <summary>
        /// FieldInfo.FieldType for this field equals its DeclaringType,
        /// typeof(PackageTokenToolbarStack), the self-typed pattern every class here follows.
        /// </summary>
        protected internal static readonly PackageTokenToolbarStack variableCount;
    }

    internal sealed class PackageTreeToolbarStack
    {
        protected internal static readonly PackageTreeToolbarStack variableCount;
    }

    internal sealed class PageCollectionToolbarStack
    {
        internal static readonly PageCollectionToolbarStack variableCount;
    }

    /// <summary>
    /// The class meets both where T : class and where T : new() constraints, so generic code can
    /// build PageDesignerToolbarStack instances from a type parameter; those instances leave this
    /// field null.
    /// </summary>
    internal sealed class PageDesignerToolbarStack
    {
        protected internal static readonly PageDesignerToolbarStack variableCount;
    }

    internal sealed class PageDictionaryToolbarStack
    {
        protected internal static readonly PageDictionaryToolbarStack variableCount;
    }

    internal sealed class PageEditorToolbarStack
    {
        protected internal static readonly PageEditorToolbarStack variableCount;
    }

    /// <summary>
    /// PageEventArgsDockingPaneLayout and PageEventArgsToolbarStack near the top share a prefix but
    /// differ in suffix, so both names can exist in the namespace at once.
    /// </summary>
    internal sealed class PageEventArgsDockingPaneLayout
    {
        protected internal static readonly PageEventArgsDockingPaneLayout variableCount;
    }

    internal sealed class PageHelperToolbarStack
    {
        internal static readonly PageHelperToolbarStack variableCount;
    }

    internal sealed class PageInfoToolbarStack
    {
        internal static readonly PageInfoToolbarStack variableCount;
    }

    /// <summary>
    /// Calling ToString() on an instance, rather than on this null field, returns the full type
    /// name PrideZa.SMember.PageInvokerToolbarStack, since object.ToString is not overridden.
    /// </summary>
    internal sealed class PageInvokerToolbarStack
    {
        protected internal static readonly PageInvokerToolbarStack variableCount;
    }

    internal sealed class PageLayoutToolbarStack
    {
        protected internal static readonly PageLayoutToolbarStack variableCount;
    }

    internal sealed class PageListToolbarStack
    {
        protected internal static readonly PageListToolbarStack variableCount;
    }

    /// <summary>
    /// typeof(PageManagerToolbarStack).IsNotPublic is true and IsPublic is false, matching the
    /// internal modifier on the class.
    /// </summary>
    internal sealed class PageManagerToolbarStack
    {
        internal static readonly PageManagerToolbarStack variableCount;
    }

    internal sealed class PageProviderToolbarStack
    {
        internal static readonly PageProviderToolbarStack variableCount;
    }

    internal sealed class PageQueueToolbarStack
    {
        protected internal static readonly PageQueueToolbarStack variableCount;
    }

    internal sealed class PageResolverToolbarStack
    {
        /// <summary>
        /// An instance's Equals(null) returns false, so for x = new PageResolverToolbarStack(),
        /// both x.Equals(PageResolverToolbarStack.variableCount) and x ==
        /// PageResolverToolbarStack.variableCount give false.
        /// </summary>
        internal static readonly PageResolverToolbarStack variableCount;
    }

    internal sealed class PageSerializerToolbarStack
    {
        protected internal static readonly PageSerializerToolbarStack variableCount;
    }

    internal sealed class PageServiceToolbarStack
    {
        internal static readonly PageServiceToolbarStack variableCount;
    }

    internal sealed class PageSetToolbarStack
    {
        /// <summary>
        /// A switch statement on PageSetToolbarStack.variableCount always lands on a case null:
        /// arm, or on default when none is given, since no type pattern matches null.
        /// </summary>
        protected internal static readonly PageSetToolbarStack variableCount;
    }

    internal sealed class PageSettingsToolbarStack
    {
        protected internal static readonly PageSettingsToolbarStack variableCount;
    }

    internal sealed class PageSiteToolbarStack
    {
        protected internal static readonly PageSiteToolbarStack variableCount;
    }

    internal sealed class PageStackToolbarStack
    {
        /// <summary>
        /// PageStackToolbarStack.variableCount?.GetHashCode() has type int? and value null, so code
        /// expecting a number must handle the missing value.
        /// </summary>
        internal static readonly PageStackToolbarStack variableCount;
    }

    internal sealed class PageStreamToolbarStack
    {
        internal static readonly PageStreamToolbarStack variableCount;
    }

    internal sealed class PageTableToolbarStack
    {
        internal static readonly PageTableToolbarStack variableCount;
    }

    internal sealed class PageTreeToolbarStack
    {
        /// <summary>
        /// typeof(PageTreeToolbarStack).Namespace is PrideZa.SMember, the namespace both files
        /// share, so their type names draw from one pool.
        /// </summary>
        protected internal static readonly PageTreeToolbarStack variableCount;
    }

    internal sealed class PageTypeToolbarStack
    {
        protected internal static readonly PageTypeToolbarStack variableCount;
    }

    internal sealed class PaneAttributeToolbarStack
    {
        internal static readonly PaneAttributeToolbarStack variableCount;
    }

    internal sealed class PaneCollectionToolbarStack
    {
        /// <summary>
        /// Reading the field from several threads at once gives null each time, as nothing writes
        /// it after type initialization.
        /// </summary>
        protected internal static readonly PaneCollectionToolbarStack variableCount;
    }

    internal sealed class PaneConverterToolbarStack
    {
        protected internal static readonly PaneConverterToolbarStack variableCount;
    }

    internal sealed class PaneDesignerToolbarStack
    {
        internal static readonly PaneDesignerToolbarStack variableCount;
    }

    internal sealed class PaneEditorToolbarStack
    {
        /// <summary>
        /// Passing the value to a method whose parameter is PaneEditorToolbarStack hands over null,
        /// so a callee that touches a member of it throws NullReferenceException at that first
        /// access.
        /// </summary>
        protected internal static readonly PaneEditorToolbarStack variableCount;
    }

    internal sealed class PaneEventArgsToolbarStack
    {
        protected internal static readonly PaneEventArgsToolbarStack variableCount;
    }

    internal sealed class PaneFactoryToolbarStack
    {
        protected internal static readonly PaneFactoryToolbarStack variableCount;
    }

    internal sealed class PaneHelperToolbarStack
    {
        /// <summary>
        /// PaneHelperToolbarStack.variableCount is { } evaluates to false, since the empty property
        /// pattern matches only non-null values.
        /// </summary>
        protected internal static readonly PaneHelperToolbarStack variableCount;
    }

    internal sealed class PaneInfoToolbarStack
    {
        protected internal static readonly PaneInfoToolbarStack variableCount;
    }

    internal sealed class PaneListToolbarStack
    {
        internal static readonly PaneListToolbarStack variableCount;
    }

    internal sealed class PaneManagerToolbarStack
    {
        /// <summary>
        /// PaneManagerToolbarStack.variableCount is var v always evaluates to true, because a var
        /// pattern matches null too; v is then null.
        /// </summary>
        protected internal static readonly PaneManagerToolbarStack variableCount;
    }

    internal sealed class PaneOptionsToolbarStack
    {
        protected internal static readonly PaneOptionsToolbarStack variableCount;
    }

    internal sealed class PaneProviderToolbarStack
    {
        protected internal static readonly PaneProviderToolbarStack variableCount;
    }

    /// <summary>
    /// Pairs with PaneResolverToolbarStack just below under the same prefix. The two are unrelated
    /// types, so neither's field converts implicitly to the other's type.
    /// </summary>
    internal sealed class PaneResolverDockingPaneLayout
    {
        internal static readonly PaneResolverDockingPaneLayout variableCount;
    }

    internal sealed class PaneResolverToolbarStack
    {
        internal static readonly PaneResolverToolbarStack variableCount;
    }

    internal sealed class PaneScopeToolbarStack
    {
        internal static readonly PaneScopeToolbarStack variableCount;
    }

    internal sealed class PaneSetToolbarStack
    {
        /// <summary>
        /// PaneSetToolbarStack.variableCount ??= new PaneSetToolbarStack() does not compile,
        /// because ??= assigns and the field is readonly.
        /// </summary>
        protected internal static readonly PaneSetToolbarStack variableCount;
    }

    internal sealed class PaneSettingsToolbarStack
    {
        internal static readonly PaneSettingsToolbarStack variableCount;
    }

    internal sealed class PaneSiteToolbarStack
    {
        internal static readonly PaneSiteToolbarStack variableCount;
    }

    internal sealed class PaneStackToolbarStack
    {
        /// <summary>
        /// Array.IndexOf(new PaneStackToolbarStack[3], PaneStackToolbarStack.variableCount) returns
        /// 0, since the first element is already null and null matches null.
        /// </summary>
        protected internal static readonly PaneStackToolbarStack variableCount;
    }

    internal sealed class PaneStreamToolbarStack
    {
        internal static readonly PaneStreamToolbarStack variableCount;
    }

    internal sealed class PaneTableToolbarStack
    {
        internal static readonly PaneTableToolbarStack variableCount;
    }

    internal sealed class PaneTokenToolbarStack
    {
        internal static readonly PaneTokenToolbarStack variableCount;
    }

    /// <summary>
    /// PaneToolbarStack does not clash with PaneTokenToolbarStack above or PaneTypeToolbarStack
    /// below; type names match only when spelled exactly alike.
    /// </summary>
    internal sealed class PaneToolbarStack
    {
        protected internal static readonly PaneToolbarStack variableCount;
    }

    internal sealed class PaneTypeToolbarStack
    {
        internal static readonly PaneTypeToolbarStack variableCount;
    }

    internal sealed class PartitionAttributeToolbarStack
    {
        internal static readonly PartitionAttributeToolbarStack variableCount;
    }

    internal sealed class PartitionCollectionToolbarStack
    {
        /// <summary>
        /// EqualityComparer&lt;PartitionCollectionToolbarStack&gt;.Default.GetHashCode(PartitionCollectionToolbarStack.variableCount)
        /// returns 0, the value the default comparer gives for null.
        /// </summary>
        protected internal static readonly PartitionCollectionToolbarStack variableCount;
    }

    internal sealed class PartitionContextToolbarStack
    {
        protected internal static readonly PartitionContextToolbarStack variableCount;
    }

    internal sealed class PartitionDesignerToolbarStack
    {
        protected internal static readonly PartitionDesignerToolbarStack variableCount;
    }

    internal sealed class PartitionFactoryToolbarStack
    {
        /// <summary>
        /// PartitionFactoryToolbarStack.variableCount is object evaluates to false, because null
        /// has no runtime type to match.
        /// </summary>
        internal static readonly PartitionFactoryToolbarStack variableCount;
    }

    internal sealed class PartitionHelperToolbarStack
    {
        internal static readonly PartitionHelperToolbarStack variableCount;
    }

    internal sealed class PartitionLayoutToolbarStack
    {
        protected internal static readonly PartitionLayoutToolbarStack variableCount;
    }

    internal sealed class PartitionLoaderToolbarStack
    {
        /// <summary>
        /// FieldInfo.IsLiteral is false for this field, unlike a const; its value is read from the
        /// type's static storage on each access.
        /// </summary>
        internal static readonly PartitionLoaderToolbarStack variableCount;
    }

    internal sealed class PartitionManagerToolbarStack
    {
        protected internal static readonly PartitionManagerToolbarStack variableCount;
    }

    internal sealed class PartitionOptionsToolbarStack
    {
        internal static readonly PartitionOptionsToolbarStack variableCount;
    }

    /// <summary>
    /// typeof(PartitionResolverToolbarStack).IsAbstract is false, so unlike a static class it can
    /// be instantiated through its implicit constructor.
    /// </summary>
    internal sealed class PartitionResolverToolbarStack
    {
        internal static readonly PartitionResolverToolbarStack variableCount;
    }

    internal sealed class PartitionScopeToolbarStack
    {
        internal static readonly PartitionScopeToolbarStack variableCount;
    }

    internal sealed class PartitionSerializerToolbarStack
    {
        internal static readonly PartitionSerializerToolbarStack variableCount;
    }

    internal sealed class PartitionServiceToolbarStack
    {
        /// <summary>
        /// new[] { PartitionServiceToolbarStack.variableCount
        /// }.OfType&lt;PartitionServiceToolbarStack&gt;().Count() is 0 because OfType skips nulls,
        /// while the same array with Cast&lt;PartitionServiceToolbarStack&gt;().Count() gives 1.
        /// </summary>
        internal static readonly PartitionServiceToolbarStack variableCount;
    }

    internal sealed class PartitionSetToolbarStack
    {
        protected internal static readonly PartitionSetToolbarStack variableCount;
    }

    internal sealed class PartitionSettingsToolbarStack
    {
        internal static readonly PartitionSettingsToolbarStack variableCount;
    }

    internal sealed class PartitionSiteToolbarStack
    {
        internal static readonly PartitionSiteToolbarStack variableCount;
    }

    internal sealed class PartitionStreamToolbarStack
    {
        protected internal static readonly PartitionStreamToolbarStack variableCount;
    }

    /// <summary>
    /// typeof(PartitionTableDockingPaneLayout).GetInterfaces() returns an empty array, as the class
    /// implements no interface, so it fits no interface-typed slot and no using statement.
    /// </summary>
    internal sealed class PartitionTableDockingPaneLayout
    {
        internal static readonly PartitionTableDockingPaneLayout variableCount;
    }

    internal sealed class PartitionTableToolbarStack
    {
        internal static readonly PartitionTableToolbarStack variableCount;
    }

    /// <summary>
    /// typeof(PartitionToolbarStack).FullName is PrideZa.SMember.PartitionToolbarStack with no +
    /// separator, since the class is declared directly in the namespace, not nested.
    /// </summary>
    internal sealed class PartitionToolbarStack
    {
        internal static readonly PartitionToolbarStack variableCount;
    }

    internal sealed class PartitionTreeToolbarStack
    {
        protected internal static readonly PartitionTreeToolbarStack variableCount;
    }

    internal sealed class PartitionTypeToolbarStack
    {
        protected internal static readonly PartitionTypeToolbarStack variableCount;
    }

    internal sealed class PathAttributeToolbarStack
    {
        /// <summary>
        /// Enumerable.Repeat(PathAttributeToolbarStack.variableCount, 2).Distinct().Count() is 1,
        /// since both elements are the same null.
        /// </summary>
        protected internal static readonly PathAttributeToolbarStack variableCount;
    }

    internal sealed class PathContextToolbarStack
    {
        protected internal static readonly PathContextToolbarStack variableCount;
    }

    internal sealed class PathConverterToolbarStack
    {
        protected internal static readonly PathConverterToolbarStack variableCount;
    }

    internal sealed class PathDesignerToolbarStack
    {
        /// <summary>
        /// FieldInfo.GetValue ignores its argument for a static field, so passing any object, or
        /// null, to GetValue on this field still returns null.
        /// </summary>
        protected internal static readonly PathDesignerToolbarStack variableCount;
    }

    internal sealed class PathDictionaryToolbarStack
    {
        protected internal static readonly PathDictionaryToolbarStack variableCount;
    }

    internal sealed class PathEventArgsToolbarStack
    {
        protected internal static readonly PathEventArgsToolbarStack variableCount;
    }

    internal sealed class PathFactoryToolbarStack
    {
        /// <summary>
        /// Assigned to a dynamic variable, the null value makes any member call on it throw
        /// RuntimeBinderException, because binding at run time needs a non-null receiver.
        /// </summary>
        internal static readonly PathFactoryToolbarStack variableCount;
    }

    internal sealed class PathInfoToolbarStack
    {
        internal static readonly PathInfoToolbarStack variableCount;
    }

    internal sealed class PathInvokerToolbarStack
    {
        internal static readonly PathInvokerToolbarStack variableCount;
    }

    internal sealed class PathLayoutToolbarStack
    {
        /// <summary>
        /// PathLayoutToolbarStack.variableCount.Equals(other) throws NullReferenceException, while
        /// the static object.Equals(PathLayoutToolbarStack.variableCount, other) checks for null
        /// first and returns true when other is null.
        /// </summary>
        internal static readonly PathLayoutToolbarStack variableCount;
    }

    internal sealed class PathListToolbarStack
    {
        internal static readonly PathListToolbarStack variableCount;
    }

    internal sealed class PathLoaderToolbarStack
    {
        protected internal static readonly PathLoaderToolbarStack variableCount;
    }

    /// <summary>
    /// typeof(PathManagerToolbarStack).GetConstructors() returns one constructor, public with zero
    /// parameters, the implicit one.
    /// </summary>
    internal sealed class PathManagerToolbarStack
    {
        internal static readonly PathManagerToolbarStack variableCount;
    }

    internal sealed class PathOptionsToolbarStack
    {
        protected internal static readonly PathOptionsToolbarStack variableCount;
    }

    internal sealed class PathProviderToolbarStack
    {
        protected internal static readonly PathProviderToolbarStack variableCount;
    }

    internal sealed class PathQueueToolbarStack
    {
        /// <summary>
        /// typeof(PathQueueToolbarStack).GetField("variableCount") with no binding flags returns
        /// null rather than the field, because the default search covers only public members and
        /// protected internal is not public.
        /// </summary>
        protected internal static readonly PathQueueToolbarStack variableCount;
    }

    internal sealed class PathResolverToolbarStack
    {
        protected internal static readonly PathResolverToolbarStack variableCount;
    }

    internal sealed class PathScopeToolbarStack
    {
        protected internal static readonly PathScopeToolbarStack variableCount;
    }

    internal sealed class PathSerializerToolbarStack
    {
        protected internal static readonly PathSerializerToolbarStack variableCount;
    }

    internal sealed class PathSetToolbarStack
    {
        protected internal static readonly PathSetToolbarStack variableCount;
    }

    internal sealed class PathSettingsToolbarStack
    {
        internal static readonly PathSettingsToolbarStack variableCount;
    }

    internal sealed class PathSiteToolbarStack
    {
        /// <summary>
        /// typeof(PathSiteToolbarStack).TypeInitializer is null, as the class declares no static
        /// constructor and no field initializer that would need one.
        /// </summary>
        protected internal static readonly PathSiteToolbarStack variableCount;
    }

    internal sealed class PathStackToolbarStack
    {
        protected internal static readonly PathStackToolbarStack variableCount;
    }

    internal sealed class PathStreamToolbarStack
    {
        protected internal static readonly PathStreamToolbarStack variableCount;
    }

    internal sealed class PathTableToolbarStack
    {
        /// <summary>
        /// List&lt;PathTableToolbarStack&gt;.Remove(PathTableToolbarStack.variableCount) on a list
        /// holding one null removes it and returns true, since Remove matches by equality and null
        /// equals null.
        /// </summary>
        protected internal static readonly PathTableToolbarStack variableCount;
    }

    internal sealed class PathTokenToolbarStack
    {
        protected internal static readonly PathTokenToolbarStack variableCount;
    }

    internal sealed class PathTreeToolbarStack
    {
        internal static readonly PathTreeToolbarStack variableCount;
    }

    internal sealed class PathTypeToolbarStack
    {
        /// <summary>
        /// typeof(PathTypeToolbarStack).IsSerializable is false, since nothing on the class marks
        /// it serializable.
        /// </summary>
        protected internal static readonly PathTypeToolbarStack variableCount;
    }

    internal sealed class PcitureCollectionToolbarStack
    {
        protected internal static readonly PcitureCollectionToolbarStack variableCount;
    }

    internal sealed class PcitureContextToolbarStack
    {
        protected internal static readonly PcitureContextToolbarStack variableCount;
    }

    internal sealed class PcitureConverterToolbarStack
    {
        internal static readonly PcitureConverterToolbarStack variableCount;
    }

    internal sealed class PcitureDesignerToolbarStack
    {
        internal static readonly PcitureDesignerToolbarStack variableCount;
    }

    internal sealed class PcitureDictionaryToolbarStack
    {
        internal static readonly PcitureDictionaryToolbarStack variableCount;
    }

    /// <summary>
    /// nameof(PcitureEditorDockingPaneLayout) yields only the simple name, without the namespace,
    /// whereas typeof(...).FullName adds the PrideZa.SMember prefix.
    /// </summary>
    internal sealed class PcitureEditorDockingPaneLayout
    {
        protected internal static readonly PcitureEditorDockingPaneLayout variableCount;
    }

    internal sealed class PcitureEditorToolbarStack
    {
        protected internal static readonly PcitureEditorToolbarStack variableCount;
    }

    internal sealed class PcitureEventArgsToolbarStack
    {
        protected internal static readonly PcitureEventArgsToolbarStack variableCount;
    }

    internal sealed class PcitureFactoryToolbarStack
    {
        /// <summary>
        /// typeof(PcitureFactoryToolbarStack).GetMethods(BindingFlags.DeclaredOnly |
        /// BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public |
        /// BindingFlags.NonPublic) returns an empty array, and GetProperties() does too, since the
        /// class declares neither.
        /// </summary>
        protected internal static readonly PcitureFactoryToolbarStack variableCount;
    }

    internal sealed class PcitureInfoToolbarStack
    {
        internal static readonly PcitureInfoToolbarStack variableCount;
    }

    internal sealed class PcitureInvokerToolbarStack
    {
        internal static readonly PcitureInvokerToolbarStack variableCount;
    }

    internal sealed class PcitureLayoutToolbarStack
    {
        /// <summary>
        /// The switch expression PcitureLayoutToolbarStack.variableCount switch { null =&gt; 0, _
        /// =&gt; 1 } yields 0 on every evaluation.
        /// </summary>
        internal static readonly PcitureLayoutToolbarStack variableCount;
    }

    internal sealed class PcitureLoaderToolbarStack
    {
        internal static readonly PcitureLoaderToolbarStack variableCount;
    }

    internal sealed class PcitureManagerToolbarStack
    {
        internal static readonly PcitureManagerToolbarStack variableCount;
    }

    internal sealed class PcitureOptionsToolbarStack
    {
        /// <summary>
        /// object.ReferenceEquals(new PcitureOptionsToolbarStack(),
        /// PcitureOptionsToolbarStack.variableCount) returns false: a fresh instance is never the
        /// null this field holds.
        /// </summary>
        internal static readonly PcitureOptionsToolbarStack variableCount;
    }

    internal sealed class PcitureProviderToolbarStack
    {
        internal static readonly PcitureProviderToolbarStack variableCount;
    }

    internal sealed class PcitureQueueToolbarStack
    {
        internal static readonly PcitureQueueToolbarStack variableCount;
    }

    internal sealed class PcitureResolverToolbarStack
    {
        protected internal static readonly PcitureResolverToolbarStack variableCount;
    }

    internal sealed class PcitureScopeToolbarStack
    {
        internal static readonly PcitureScopeToolbarStack variableCount;
    }

    internal sealed class PcitureSerializerToolbarStack
    {
        protected internal static readonly PcitureSerializerToolbarStack variableCount;
    }

    internal sealed class PcitureServiceToolbarStack
    {
        /// <summary>
        /// After dict["a"] = PcitureServiceToolbarStack.variableCount, dict.TryGetValue("a", out
        /// var v) returns true with v null, so callers must check the returned bool, not v, to tell
        /// a stored null from a missing key.
        /// </summary>
        internal static readonly PcitureServiceToolbarStack variableCount;
    }

    internal sealed class PcitureSetToolbarStack
    {
        internal static readonly PcitureSetToolbarStack variableCount;
    }

    internal sealed class PcitureSettingsToolbarStack
    {
        protected internal static readonly PcitureSettingsToolbarStack variableCount;
    }

    internal sealed class PcitureSiteToolbarStack
    {
        internal static readonly PcitureSiteToolbarStack variableCount;
    }

    internal sealed class PcitureStackToolbarStack
    {
        internal static readonly PcitureStackToolbarStack variableCount;
    }

    internal sealed class PcitureStreamToolbarStack
    {
        protected internal static readonly PcitureStreamToolbarStack variableCount;
    }

    internal sealed class PcitureTableToolbarStack
    {
        /// <summary>
        /// The field cannot serve as a default parameter value or as a case label, since both need
        /// compile-time constants and a static readonly field is not one; = null and case null: are
        /// the constant forms.
        /// </summary>
        protected internal static readonly PcitureTableToolbarStack variableCount;
    }

    internal sealed class PcitureTokenToolbarStack
    {
        protected internal static readonly PcitureTokenToolbarStack variableCount;
    }

    internal sealed class PcitureTreeToolbarStack
    {
        protected internal static readonly PcitureTreeToolbarStack variableCount;
    }

    internal sealed class PcitureTypeToolbarStack
    {
        /// <summary>
        /// In PcitureTypeToolbarStack.variableCount?.ToString().Length, the null propagates through
        /// the whole chain, giving int? null instead of a NullReferenceException at .Length.
        /// </summary>
        protected internal static readonly PcitureTypeToolbarStack variableCount;
    }

    internal sealed class PluginCollectionToolbarStack
    {
        protected internal static readonly PluginCollectionToolbarStack variableCount;
    }

    internal sealed class PluginContextToolbarStack
    {
        protected internal static readonly PluginContextToolbarStack variableCount;
    }

    internal sealed class PluginConverterToolbarStack
    {
        /// <summary>
        /// With using static directives for two of these classes, such as
        /// PluginConverterToolbarStack and PluginContextToolbarStack, a bare variableCount is
        /// ambiguous and does not compile; with one directive it resolves to that class's field.
        /// </summary>
        protected internal static readonly PluginConverterToolbarStack variableCount;
    }

    internal sealed class PluginDesignerToolbarStack
    {
        internal static readonly PluginDesignerToolbarStack variableCount;
    }

    internal sealed class PluginDictionaryToolbarStack
    {
        internal static readonly PluginDictionaryToolbarStack variableCount;
    }

    internal sealed class PluginEventArgsToolbarStack
    {
        /// <summary>
        /// PluginEventArgsToolbarStack.variableCount?.ToString() ?? "none" evaluates to none,
        /// because the chain stops at null and ?? then takes its right operand.
        /// </summary>
        protected internal static readonly PluginEventArgsToolbarStack variableCount;
    }

    internal sealed class PluginFactoryToolbarStack
    {
        protected internal static readonly PluginFactoryToolbarStack variableCount;
    }

    internal sealed class PluginHelperToolbarStack
    {
        internal static readonly PluginHelperToolbarStack variableCount;
    }

    /// <summary>
    /// The other file takes eight more names from this namespace, among them
    /// PluginEditorToolbarStack, PathEditorToolbarStack, PageTokenToolbarStack and
    /// PathServiceToolbarStack. A class added after PluginInfoToolbarStack must avoid all eight.
    /// </summary>
    internal sealed class PluginInfoToolbarStack
    {
        internal static readonly PluginInfoToolbarStack variableCount;
    }
}
