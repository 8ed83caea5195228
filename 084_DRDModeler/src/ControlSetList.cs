/*
 * Declares a long run of sealed, stateless reference types whose only constructor is private, so
 * the instances of each type are exactly those created by its own static readonly fields: one
 * named categoryPosition in every type, plus a second named parentQuery in a handful of them. No
 * type has instance members or overrides of Equals, GetHashCode or any operator, so an instance is
 * known only by its runtime type and its reference. Code in the assembly can therefore hold these
 * objects as typed markers and test them with reference comparisons or type checks. The
 * initializers of each type run once, when the runtime initializes that type before the first read
 * of one of its fields. They touch no other type, so the types share no state and need no call
 * order.
 */
namespace DRDModeler
{
    /// <summary>
    /// Only code inside PluginInfoControlSet can call its private constructor, and the only such
    /// call is this field initializer, so without reflection categoryPosition is the one instance
    /// the program can obtain. The class is also sealed, so no derived type can pass an is
    /// PluginInfoControlSet test, and any non-null value of this type is the same object as
    /// categoryPosition.
    /// </summary>
    internal sealed class PluginInfoControlSet { private PluginInfoControlSet() { } protected internal static readonly PluginInfoControlSet categoryPosition = new PluginInfoControlSet(); }
    /// <summary>
    /// Two separate instances come from the same empty constructor, so categoryPosition and
    /// parentQuery hold identical, empty state and differ only by reference. A type test such as is
    /// PluginInvokerControlSet matches both, while ReferenceEquals or == tells them apart. The
    /// runtime runs the two initializers once, in textual order with categoryPosition first.
    /// Neither reads the other, so swapping their order changes nothing observable.
    /// </summary>
    internal sealed class PluginInvokerControlSet { private PluginInvokerControlSet() { } protected internal static readonly PluginInvokerControlSet categoryPosition = new PluginInvokerControlSet(); internal static readonly PluginInvokerControlSet parentQuery = new PluginInvokerControlSet(); }
    /// <summary>
    /// PluginInvokerGroupConverter shares its stem with PluginInvokerControlSet above it, yet the
    /// two are unrelated types that derive only from object. A variable typed as one cannot hold
    /// the other, a cast through object throws InvalidCastException, and an instance of one never
    /// equals an instance of the other.
    /// </summary>
    internal sealed class PluginInvokerGroupConverter { private PluginInvokerGroupConverter() { } protected internal static readonly PluginInvokerGroupConverter categoryPosition = new PluginInvokerGroupConverter(); }
    /// <summary>
    /// This field is plain internal while most of its neighbours use protected internal. Every
    /// class in this namespace is sealed, so no derived class exists for protected to admit, and
    /// both spellings give exactly the same reach: code inside this assembly. Changing one spelling
    /// to the other alters no access anywhere.
    /// </summary>
    internal sealed class PluginLayoutControlSet { private PluginLayoutControlSet() { } internal static readonly PluginLayoutControlSet categoryPosition = new PluginLayoutControlSet(); }
    /// <summary>
    /// Apart from its constructor and this static field the class declares nothing, so an instance
    /// has no state to read or change. Everything it conveys comes from its static type and from
    /// being the same reference each time categoryPosition is read.
    /// </summary>
    internal sealed class PluginLayoutGroupConverter { private PluginLayoutGroupConverter() { } protected internal static readonly PluginLayoutGroupConverter categoryPosition = new PluginLayoutGroupConverter(); }
    /// <summary>
    /// Equals and GetHashCode are inherited unchanged from object, so the instance compares and
    /// hashes by reference. Used as a Dictionary or HashSet key, categoryPosition acts as one key:
    /// every lookup with it hits the same entry, and no other object is equal to it.
    /// </summary>
    internal sealed class PluginListControlSet { private PluginListControlSet() { } internal static readonly PluginListControlSet categoryPosition = new PluginListControlSet(); }
    /// <summary>
    /// readonly forbids assigning categoryPosition anywhere except in its initializer or a static
    /// constructor of this class, so every reader sees the same reference for as long as the type
    /// is loaded. Without readonly, code in the assembly could replace the object, and references
    /// cached earlier would stop matching the field.
    /// </summary>
    internal sealed class PluginLoaderControlSet { private PluginLoaderControlSet() { } protected internal static readonly PluginLoaderControlSet categoryPosition = new PluginLoaderControlSet(); }
    /// <summary>
    /// The class declares no static constructor, so C# lets the runtime run this field initializer
    /// at any moment before the first read of categoryPosition, not necessarily at that read. The
    /// initializer only allocates an empty object and has no side effects, so the exact moment
    /// makes no observable difference.
    /// </summary>
    internal sealed class PluginLoaderGroupConverter { private PluginLoaderGroupConverter() { } protected internal static readonly PluginLoaderGroupConverter categoryPosition = new PluginLoaderGroupConverter(); }
    /// <summary>
    /// The runtime performs a type's static initialization once and blocks other threads that reach
    /// the type in the meantime. Two threads reading PluginManagerControlSet.categoryPosition for
    /// the first time at the same moment therefore both get the same object, and a race never
    /// creates a second instance.
    /// </summary>
    internal sealed class PluginManagerControlSet { private PluginManagerControlSet() { } protected internal static readonly PluginManagerControlSet categoryPosition = new PluginManagerControlSet(); }
    /// <summary>
    /// Once initialization completes, categoryPosition is never null when read from outside the
    /// type. A variable declared as PluginManagerGroupConverter can still hold null, its default,
    /// if nothing assigned the field to it, and null is not equal to the instance. Code receiving
    /// such a value has two cases to handle: the instance or null.
    /// </summary>
    internal sealed class PluginManagerGroupConverter { private PluginManagerGroupConverter() { } internal static readonly PluginManagerGroupConverter categoryPosition = new PluginManagerGroupConverter(); }
    /// <summary>
    /// Adding another static readonly field initialized with new PluginOptionsControlSet() would
    /// create a second, reference-distinct instance, as in the classes that also carry parentQuery.
    /// Code that compares only against categoryPosition would then fail to recognise the new
    /// object, even though it passes every type test.
    /// </summary>
    internal sealed class PluginOptionsControlSet { private PluginOptionsControlSet() { } protected internal static readonly PluginOptionsControlSet categoryPosition = new PluginOptionsControlSet(); }
    /// <summary>
    /// If this private constructor were made public or internal, callers could create fresh
    /// PluginProviderControlSet objects that have the right type yet fail a reference comparison
    /// with categoryPosition. Logic that treats the type test and the reference test as equivalent
    /// depends on the constructor staying private.
    /// </summary>
    internal sealed class PluginProviderControlSet { private PluginProviderControlSet() { } internal static readonly PluginProviderControlSet categoryPosition = new PluginProviderControlSet(); }
    /// <summary>
    /// The object is a small heap allocation with no instance fields. It is created once, during
    /// type initialization, and the static field keeps it reachable, so the garbage collector never
    /// reclaims it while the type stays loaded.
    /// </summary>
    internal sealed class PluginProviderGroupConverter { private PluginProviderGroupConverter() { } protected internal static readonly PluginProviderGroupConverter categoryPosition = new PluginProviderGroupConverter(); }
    /// <summary>
    /// The only parameterless constructor is private, so PluginQueueControlSet cannot satisfy a
    /// where T : new() constraint, and new PluginQueueControlSet() written outside the class does
    /// not compile. The static field is the only ordinary route to an instance.
    /// </summary>
    internal sealed class PluginQueueControlSet { private PluginQueueControlSet() { } protected internal static readonly PluginQueueControlSet categoryPosition = new PluginQueueControlSet(); }
    /// <summary>
    /// Activator.CreateInstance(typeof(PluginResolverControlSet)) throws MissingMethodException
    /// because it looks only for a public parameterless constructor. Only the overloads that accept
    /// non-public constructors can make another instance, and that instance would not be
    /// reference-equal to categoryPosition.
    /// </summary>
    internal sealed class PluginResolverControlSet { private PluginResolverControlSet() { } protected internal static readonly PluginResolverControlSet categoryPosition = new PluginResolverControlSet(); }
    /// <summary>
    /// The types in this namespace appear in alphabetical order of their names, and each one
    /// initializes independently. Inserting, moving or removing a declaration therefore changes
    /// neither the initialization order nor the behaviour of any other type here.
    /// </summary>
    internal sealed class PluginResolverGroupConverter { private PluginResolverGroupConverter() { } protected internal static readonly PluginResolverGroupConverter categoryPosition = new PluginResolverGroupConverter(); }
    /// <summary>
    /// The initializer calls only this class's own empty constructor and reads no other type, so no
    /// chain of type initializers can loop back here. Such a loop is the case in which C# code can
    /// see a static readonly field as null while it is still being set up.
    /// </summary>
    internal sealed class PluginScopeControlSet { private PluginScopeControlSet() { } protected internal static readonly PluginScopeControlSet categoryPosition = new PluginScopeControlSet(); }
    /// <summary>
    /// The class itself is internal, so code outside this assembly cannot name
    /// PluginScopeGroupConverter or its field at all. Within the assembly the instance is reached
    /// as PluginScopeGroupConverter.categoryPosition.
    /// </summary>
    internal sealed class PluginScopeGroupConverter { private PluginScopeGroupConverter() { } internal static readonly PluginScopeGroupConverter categoryPosition = new PluginScopeGroupConverter(); }
    /// <summary>
    /// A method overloaded on PluginSerializerControlSet and on PluginSerializerGroupConverter
    /// would be chosen at compile time by the static type of the argument. Passing one class's
    /// categoryPosition selects only the matching overload, so the compiler, not a run-time check,
    /// keeps the two apart.
    /// </summary>
    internal sealed class PluginSerializerControlSet { private PluginSerializerControlSet() { } internal static readonly PluginSerializerControlSet categoryPosition = new PluginSerializerControlSet(); }
    /// <summary>
    /// The class is sealed, so a type pattern such as case PluginSerializerGroupConverter in a
    /// switch over an object matches only objects whose runtime type is exactly this one. Here that
    /// means only categoryPosition.
    /// </summary>
    internal sealed class PluginSerializerGroupConverter { private PluginSerializerGroupConverter() { } protected internal static readonly PluginSerializerGroupConverter categoryPosition = new PluginSerializerGroupConverter(); }
    /// <summary>
    /// ToString is inherited from object and returns the full name of the type, so
    /// categoryPosition.ToString() yields DRDModeler.PluginServiceControlSet. Logging an instance
    /// therefore shows which type it is but cannot tell apart two instances of the same type.
    /// </summary>
    internal sealed class PluginServiceControlSet { private PluginServiceControlSet() { } protected internal static readonly PluginServiceControlSet categoryPosition = new PluginServiceControlSet(); }
    /// <summary>
    /// GetHashCode, inherited from object, returns a value the runtime assigns to this object. The
    /// value stays fixed while the process runs but may differ from one run to the next, so it
    /// cannot be stored and matched across runs.
    /// </summary>
    internal sealed class PluginServiceGroupConverter { private PluginServiceGroupConverter() { } protected internal static readonly PluginServiceGroupConverter categoryPosition = new PluginServiceGroupConverter(); }
    /// <summary>
    /// Instances carry no state, so sharing categoryPosition among any number of callers or threads
    /// gives no caller anything to change for another; every holder sees the same empty object.
    /// </summary>
    internal sealed class PluginSetControlSet { private PluginSetControlSet() { } protected internal static readonly PluginSetControlSet categoryPosition = new PluginSetControlSet(); }
    /// <summary>
    /// GetType() on categoryPosition always returns typeof(PluginSettingsControlSet) and never a
    /// subtype. A lookup keyed by the runtime type of the instance and one keyed by
    /// typeof(PluginSettingsControlSet) therefore hit the same entry.
    /// </summary>
    internal sealed class PluginSettingsControlSet { private PluginSettingsControlSet() { } internal static readonly PluginSettingsControlSet categoryPosition = new PluginSettingsControlSet(); }
    /// <summary>
    /// Comparing an object to PluginSiteControlSet.categoryPosition with == uses reference
    /// equality, because the class declares no operator overloads. The comparison is true for this
    /// one object and false for null and for every other object.
    /// </summary>
    internal sealed class PluginSiteControlSet { private PluginSiteControlSet() { } protected internal static readonly PluginSiteControlSet categoryPosition = new PluginSiteControlSet(); }
    internal sealed class PluginSiteGroupConverter { private PluginSiteGroupConverter() { } protected internal static readonly PluginSiteGroupConverter categoryPosition = new PluginSiteGroupConverter(); }
    internal sealed class PluginStackControlSet { private PluginStackControlSet() { } internal static readonly PluginStackControlSet categoryPosition = new PluginStackControlSet(); }
    internal sealed class PluginStackGroupConverter { private PluginStackGroupConverter() { } protected internal static readonly PluginStackGroupConverter categoryPosition = new PluginStackGroupConverter(); }
    internal sealed class PluginStreamControlSet { private PluginStreamControlSet() { } protected internal static readonly PluginStreamControlSet categoryPosition = new PluginStreamControlSet(); }
    internal sealed class PluginTableControlSet { private PluginTableControlSet() { } protected internal static readonly PluginTableControlSet categoryPosition = new PluginTableControlSet(); }
    /// <summary>
    /// Here categoryPosition is internal and parentQuery is protected internal, the reverse of the
    /// modifiers in PluginInvokerControlSet. In a sealed class both reach the same code, so the two
    /// fields differ only by reference. categoryPosition is initialized first in textual order, but
    /// neither initializer depends on the other.
    /// </summary>
    internal sealed class PluginTokenControlSet { private PluginTokenControlSet() { } internal static readonly PluginTokenControlSet categoryPosition = new PluginTokenControlSet(); protected internal static readonly PluginTokenControlSet parentQuery = new PluginTokenControlSet(); }
    internal sealed class PluginTokenGroupConverter { private PluginTokenGroupConverter() { } protected internal static readonly PluginTokenGroupConverter categoryPosition = new PluginTokenGroupConverter(); }
    internal sealed class PluginTreeControlSet { private PluginTreeControlSet() { } internal static readonly PluginTreeControlSet categoryPosition = new PluginTreeControlSet(); }
    internal sealed class PluginTreeGroupConverter { private PluginTreeGroupConverter() { } protected internal static readonly PluginTreeGroupConverter categoryPosition = new PluginTreeGroupConverter(); }
    /// <summary>
    /// PluginTypeControlSet has the same shape as its neighbours: a sealed class, a private
    /// constructor and one internal categoryPosition. Its single instance is distinct, by reference
    /// and by type, from every Plugin-prefixed instance declared above.
    /// </summary>
    internal sealed class PluginTypeControlSet { private PluginTypeControlSet() { } internal static readonly PluginTypeControlSet categoryPosition = new PluginTypeControlSet(); }
    /// <summary>
    /// The Process-prefixed types start here and repeat the shape of the Plugin-prefixed ones.
    /// Nothing links a Process type to the Plugin type with the same suffix, so
    /// ProcessAttributeControlSet.categoryPosition shares no identity, state or type with any
    /// Plugin instance.
    /// </summary>
    internal sealed class ProcessAttributeControlSet { private ProcessAttributeControlSet() { } internal static readonly ProcessAttributeControlSet categoryPosition = new ProcessAttributeControlSet(); }
    internal sealed class ProcessCollectionControlSet { private ProcessCollectionControlSet() { } protected internal static readonly ProcessCollectionControlSet categoryPosition = new ProcessCollectionControlSet(); }
    internal sealed class ProcessCollectionGroupConverter { private ProcessCollectionGroupConverter() { } protected internal static readonly ProcessCollectionGroupConverter categoryPosition = new ProcessCollectionGroupConverter(); }
    /// <summary>
    /// categoryPosition and parentQuery are separate allocations: ReferenceEquals(categoryPosition,
    /// parentQuery) is false, while categoryPosition.GetType() == parentQuery.GetType() is true.
    /// Code that must know which of the two it holds has to compare references, because a type test
    /// or a switch on type cannot separate them.
    /// </summary>
    internal sealed class ProcessContextControlSet { private ProcessContextControlSet() { } internal static readonly ProcessContextControlSet categoryPosition = new ProcessContextControlSet(); protected internal static readonly ProcessContextControlSet parentQuery = new ProcessContextControlSet(); }
    internal sealed class ProcessContextGroupConverter { private ProcessContextGroupConverter() { } protected internal static readonly ProcessContextGroupConverter categoryPosition = new ProcessContextGroupConverter(); }
    /// <summary>
    /// ProcessControlSet has no middle word in its name, unlike ProcessContextControlSet above it,
    /// but it has the same shape. As a separate sealed type, its categoryPosition never passes a
    /// type test for any other ...ControlSet class.
    /// </summary>
    internal sealed class ProcessControlSet { private ProcessControlSet() { } protected internal static readonly ProcessControlSet categoryPosition = new ProcessControlSet(); }
    internal sealed class ProcessConverterControlSet { private ProcessConverterControlSet() { } protected internal static readonly ProcessConverterControlSet categoryPosition = new ProcessConverterControlSet(); }
    internal sealed class ProcessConverterGroupConverter { private ProcessConverterGroupConverter() { } protected internal static readonly ProcessConverterGroupConverter categoryPosition = new ProcessConverterGroupConverter(); }
    /// <summary>
    /// A static readonly field of a class type cannot be passed by ref or out outside this class's
    /// static initialization. Other code can read categoryPosition but can only copy the reference,
    /// and the copy points at the same object.
    /// </summary>
    internal sealed class ProcessDesignerControlSet { private ProcessDesignerControlSet() { } protected internal static readonly ProcessDesignerControlSet categoryPosition = new ProcessDesignerControlSet(); }
    internal sealed class ProcessDictionaryControlSet { private ProcessDictionaryControlSet() { } internal static readonly ProcessDictionaryControlSet categoryPosition = new ProcessDictionaryControlSet(); }
    internal sealed class ProcessDictionaryGroupConverter { private ProcessDictionaryGroupConverter() { } protected internal static readonly ProcessDictionaryGroupConverter categoryPosition = new ProcessDictionaryGroupConverter(); }
    /// <summary>
    /// The class declares no Dispose method and no finalizer, so the instance holds no resource and
    /// needs no cleanup. Callers can keep or drop references to it freely.
    /// </summary>
    internal sealed class ProcessEditorControlSet { private ProcessEditorControlSet() { } protected internal static readonly ProcessEditorControlSet categoryPosition = new ProcessEditorControlSet(); }
    internal sealed class ProcessEventArgsControlSet { private ProcessEventArgsControlSet() { } protected internal static readonly ProcessEventArgsControlSet categoryPosition = new ProcessEventArgsControlSet(); }
    /// <summary>
    /// Until the type is initialized, nothing is allocated for ProcessFactoryControlSet. The object
    /// appears only at type initialization, so a type that is never touched costs no instance.
    /// </summary>
    internal sealed class ProcessFactoryControlSet { private ProcessFactoryControlSet() { } protected internal static readonly ProcessFactoryControlSet categoryPosition = new ProcessFactoryControlSet(); }
    internal sealed class ProcessFactoryGroupConverter { private ProcessFactoryGroupConverter() { } protected internal static readonly ProcessFactoryGroupConverter categoryPosition = new ProcessFactoryGroupConverter(); }
    /// <summary>
    /// Both the field and the class are internal, so no assembly other than this one can reach
    /// ProcessHelperControlSet.categoryPosition by name.
    /// </summary>
    internal sealed class ProcessHelperControlSet { private ProcessHelperControlSet() { } internal static readonly ProcessHelperControlSet categoryPosition = new ProcessHelperControlSet(); }
    internal sealed class ProcessHelperGroupConverter { private ProcessHelperGroupConverter() { } protected internal static readonly ProcessHelperGroupConverter categoryPosition = new ProcessHelperGroupConverter(); }
    internal sealed class ProcessInfoControlSet { private ProcessInfoControlSet() { } internal static readonly ProcessInfoControlSet categoryPosition = new ProcessInfoControlSet(); }
    internal sealed class ProcessInfoGroupConverter { private ProcessInfoGroupConverter() { } protected internal static readonly ProcessInfoGroupConverter categoryPosition = new ProcessInfoGroupConverter(); }
    /// <summary>
    /// Code that compares GetType() with typeof(ProcessInvokerControlSet) checks for an exact type
    /// match. No class can derive from this sealed type, so for a non-null value that exact check
    /// and an is test always agree.
    /// </summary>
    internal sealed class ProcessInvokerControlSet { private ProcessInvokerControlSet() { } protected internal static readonly ProcessInvokerControlSet categoryPosition = new ProcessInvokerControlSet(); }
    internal sealed class ProcessLayoutControlSet { private ProcessLayoutControlSet() { } internal static readonly ProcessLayoutControlSet categoryPosition = new ProcessLayoutControlSet(); }
    internal sealed class ProcessListControlSet { private ProcessListControlSet() { } internal static readonly ProcessListControlSet categoryPosition = new ProcessListControlSet(); }
    /// <summary>
    /// This type and its categoryPosition field are both internal, as in ProcessListControlSet
    /// above it. The two neighbours share a stem and a modifier, yet they remain unrelated types
    /// with distinct instances.
    /// </summary>
    internal sealed class ProcessListGroupConverter { private ProcessListGroupConverter() { } internal static readonly ProcessListGroupConverter categoryPosition = new ProcessListGroupConverter(); }
    internal sealed class ProcessLoaderControlSet { private ProcessLoaderControlSet() { } internal static readonly ProcessLoaderControlSet categoryPosition = new ProcessLoaderControlSet(); }
    internal sealed class ProcessManagerControlSet { private ProcessManagerControlSet() { } protected internal static readonly ProcessManagerControlSet categoryPosition = new ProcessManagerControlSet(); }
    /// <summary>
    /// ProcessOptionsControlSet is another type with two instances: categoryPosition is internal
    /// and parentQuery is protected internal, which in this sealed class reach the same code. Both
    /// pass is ProcessOptionsControlSet, so code expecting only categoryPosition must treat
    /// parentQuery as a different value.
    /// </summary>
    internal sealed class ProcessOptionsControlSet { private ProcessOptionsControlSet() { } internal static readonly ProcessOptionsControlSet categoryPosition = new ProcessOptionsControlSet(); protected internal static readonly ProcessOptionsControlSet parentQuery = new ProcessOptionsControlSet(); }
    internal sealed class ProcessProviderControlSet { private ProcessProviderControlSet() { } protected internal static readonly ProcessProviderControlSet categoryPosition = new ProcessProviderControlSet(); }
    internal sealed class ProcessQueueControlSet { private ProcessQueueControlSet() { } protected internal static readonly ProcessQueueControlSet categoryPosition = new ProcessQueueControlSet(); }
    /// <summary>
    /// Assigning categoryPosition to a variable of type object keeps the same reference. A later
    /// cast back with (ProcessResolverControlSet) succeeds and yields the original object, and the
    /// as operator returns null for any object of another runtime type.
    /// </summary>
    internal sealed class ProcessResolverControlSet { private ProcessResolverControlSet() { } internal static readonly ProcessResolverControlSet categoryPosition = new ProcessResolverControlSet(); }
    internal sealed class ProcessResolverGroupConverter { private ProcessResolverGroupConverter() { } protected internal static readonly ProcessResolverGroupConverter categoryPosition = new ProcessResolverGroupConverter(); }
    internal sealed class ProcessScopeControlSet { private ProcessScopeControlSet() { } internal static readonly ProcessScopeControlSet categoryPosition = new ProcessScopeControlSet(); }
    /// <summary>
    /// ProcessScopeGroupConverter.categoryPosition and ProcessScopeControlSet.categoryPosition
    /// share a field name, but each name is scoped to its own type. Code must qualify the field
    /// with the type name, so the compiler never confuses the two.
    /// </summary>
    internal sealed class ProcessScopeGroupConverter { private ProcessScopeGroupConverter() { } protected internal static readonly ProcessScopeGroupConverter categoryPosition = new ProcessScopeGroupConverter(); }
    internal sealed class ProcessSerializerControlSet { private ProcessSerializerControlSet() { } internal static readonly ProcessSerializerControlSet categoryPosition = new ProcessSerializerControlSet(); }
    /// <summary>
    /// ProcessServiceControlSet and ProcessServiceGroupConverter on the next line both expose
    /// categoryPosition as internal. Their instances are unrelated, and ReferenceEquals between
    /// them is false.
    /// </summary>
    internal sealed class ProcessServiceControlSet { private ProcessServiceControlSet() { } internal static readonly ProcessServiceControlSet categoryPosition = new ProcessServiceControlSet(); }
    internal sealed class ProcessServiceGroupConverter { private ProcessServiceGroupConverter() { } internal static readonly ProcessServiceGroupConverter categoryPosition = new ProcessServiceGroupConverter(); }
    internal sealed class ProcessSetControlSet { private ProcessSetControlSet() { } protected internal static readonly ProcessSetControlSet categoryPosition = new ProcessSetControlSet(); }
    /// <summary>
    /// readonly on a reference-type field fixes the reference, not the contents of the object, so
    /// readonly alone would not stop mutation of a type that had state. This class has no instance
    /// state, so the object behind categoryPosition cannot change at all.
    /// </summary>
    internal sealed class ProcessSettingsControlSet { private ProcessSettingsControlSet() { } internal static readonly ProcessSettingsControlSet categoryPosition = new ProcessSettingsControlSet(); }
    internal sealed class ProcessSettingsGroupConverter { private ProcessSettingsGroupConverter() { } internal static readonly ProcessSettingsGroupConverter categoryPosition = new ProcessSettingsGroupConverter(); }
    internal sealed class ProcessSiteControlSet { private ProcessSiteControlSet() { } internal static readonly ProcessSiteControlSet categoryPosition = new ProcessSiteControlSet(); }
    internal sealed class ProcessSiteGroupConverter { private ProcessSiteGroupConverter() { } internal static readonly ProcessSiteGroupConverter categoryPosition = new ProcessSiteGroupConverter(); }
    /// <summary>
    /// ProcessStackControlSet overrides no virtual member of object, so every virtual call on
    /// categoryPosition, such as Equals, GetHashCode or ToString, runs the object implementation.
    /// </summary>
    internal sealed class ProcessStackControlSet { private ProcessStackControlSet() { } internal static readonly ProcessStackControlSet categoryPosition = new ProcessStackControlSet(); }
    internal sealed class ProcessStackGroupConverter { private ProcessStackGroupConverter() { } protected internal static readonly ProcessStackGroupConverter categoryPosition = new ProcessStackGroupConverter(); }
    internal sealed class ProcessStreamControlSet { private ProcessStreamControlSet() { } internal static readonly ProcessStreamControlSet categoryPosition = new ProcessStreamControlSet(); }
    internal sealed class ProcessStreamGroupConverter { private ProcessStreamGroupConverter() { } protected internal static readonly ProcessStreamGroupConverter categoryPosition = new ProcessStreamGroupConverter(); }
    /// <summary>
    /// const in C# supports only primitive, string and null values, so an instance of
    /// ProcessTableControlSet can only be held in a readonly field. That reference cannot appear in
    /// a constant case label or as an attribute argument.
    /// </summary>
    internal sealed class ProcessTableControlSet { private ProcessTableControlSet() { } internal static readonly ProcessTableControlSet categoryPosition = new ProcessTableControlSet(); }
    internal sealed class ProcessTableGroupConverter { private ProcessTableGroupConverter() { } protected internal static readonly ProcessTableGroupConverter categoryPosition = new ProcessTableGroupConverter(); }
    /// <summary>
    /// ProcessTokenControlSet has only categoryPosition, whereas PluginTokenControlSet also has
    /// parentQuery. The same suffix does not mean the same set of instances, so a parentQuery
    /// cannot be assumed for every stem.
    /// </summary>
    internal sealed class ProcessTokenControlSet { private ProcessTokenControlSet() { } internal static readonly ProcessTokenControlSet categoryPosition = new ProcessTokenControlSet(); }
    internal sealed class ProcessTreeControlSet { private ProcessTreeControlSet() { } protected internal static readonly ProcessTreeControlSet categoryPosition = new ProcessTreeControlSet(); }
    /// <summary>
    /// The last Process-prefixed type. Like the others, ProcessTypeControlSet has one instance,
    /// reached through categoryPosition, and its protected internal modifier reaches exactly the
    /// code that internal would.
    /// </summary>
    internal sealed class ProcessTypeControlSet { private ProcessTypeControlSet() { } protected internal static readonly ProcessTypeControlSet categoryPosition = new ProcessTypeControlSet(); }
    /// <summary>
    /// ProjectAttributeControlSet and ProjectAttributeGroupConverter begin the Project-prefixed
    /// types. Each has its own categoryPosition, and the two differ in modifier, internal against
    /// protected internal, but not in reach.
    /// </summary>
    internal sealed class ProjectAttributeControlSet { private ProjectAttributeControlSet() { } internal static readonly ProjectAttributeControlSet categoryPosition = new ProjectAttributeControlSet(); }
    internal sealed class ProjectAttributeGroupConverter { private ProjectAttributeGroupConverter() { } protected internal static readonly ProjectAttributeGroupConverter categoryPosition = new ProjectAttributeGroupConverter(); }
    /// <summary>
    /// ProjectCollectionControlSet carries both categoryPosition and parentQuery. Both initializers
    /// run during the one type initialization, so the first read of either field allocates both
    /// objects, categoryPosition first.
    /// </summary>
    internal sealed class ProjectCollectionControlSet { private ProjectCollectionControlSet() { } internal static readonly ProjectCollectionControlSet categoryPosition = new ProjectCollectionControlSet(); protected internal static readonly ProjectCollectionControlSet parentQuery = new ProjectCollectionControlSet(); }
    internal sealed class ProjectCollectionGroupConverter { private ProjectCollectionGroupConverter() { } protected internal static readonly ProjectCollectionGroupConverter categoryPosition = new ProjectCollectionGroupConverter(); }
    internal sealed class ProjectContextControlSet { private ProjectContextControlSet() { } protected internal static readonly ProjectContextControlSet categoryPosition = new ProjectContextControlSet(); }
    internal sealed class ProjectContextGroupConverter { private ProjectContextGroupConverter() { } internal static readonly ProjectContextGroupConverter categoryPosition = new ProjectContextGroupConverter(); }
    /// <summary>
    /// ProjectControlSet is distinct from ProcessControlSet despite the similar names. A value of
    /// one never satisfies a type test for the other, and a switch over object needs a separate
    /// case for each.
    /// </summary>
    internal sealed class ProjectControlSet { private ProjectControlSet() { } protected internal static readonly ProjectControlSet categoryPosition = new ProjectControlSet(); }
    internal sealed class ProjectConverterControlSet { private ProjectConverterControlSet() { } protected internal static readonly ProjectConverterControlSet categoryPosition = new ProjectConverterControlSet(); }
    /// <summary>
    /// This GroupConverter field is internal, while ProjectConverterControlSet above uses protected
    /// internal. Both classes are sealed, so the difference has no effect on reach.
    /// </summary>
    internal sealed class ProjectConverterGroupConverter { private ProjectConverterGroupConverter() { } internal static readonly ProjectConverterGroupConverter categoryPosition = new ProjectConverterGroupConverter(); }
    internal sealed class ProjectDesignerControlSet { private ProjectDesignerControlSet() { } protected internal static readonly ProjectDesignerControlSet categoryPosition = new ProjectDesignerControlSet(); }
    internal sealed class ProjectDesignerGroupConverter { private ProjectDesignerGroupConverter() { } protected internal static readonly ProjectDesignerGroupConverter categoryPosition = new ProjectDesignerGroupConverter(); }
    internal sealed class ProjectDictionaryControlSet { private ProjectDictionaryControlSet() { } internal static readonly ProjectDictionaryControlSet categoryPosition = new ProjectDictionaryControlSet(); }
    /// <summary>
    /// Instances hold no reference to any other object, so categoryPosition keeps nothing else
    /// alive and creates no link between ProjectEditorControlSet and the rest of the program.
    /// </summary>
    internal sealed class ProjectEditorControlSet { private ProjectEditorControlSet() { } protected internal static readonly ProjectEditorControlSet categoryPosition = new ProjectEditorControlSet(); }
    internal sealed class ProjectEventArgsControlSet { private ProjectEventArgsControlSet() { } internal static readonly ProjectEventArgsControlSet categoryPosition = new ProjectEventArgsControlSet(); }
    internal sealed class ProjectFactoryControlSet { private ProjectFactoryControlSet() { } protected internal static readonly ProjectFactoryControlSet categoryPosition = new ProjectFactoryControlSet(); }
    /// <summary>
    /// ProjectGroupConverter, like ProjectControlSet, drops the middle word from its name, but it
    /// is still its own sealed type with one categoryPosition instance.
    /// </summary>
    internal sealed class ProjectGroupConverter { private ProjectGroupConverter() { } internal static readonly ProjectGroupConverter categoryPosition = new ProjectGroupConverter(); }
    internal sealed class ProjectHelperControlSet { private ProjectHelperControlSet() { } protected internal static readonly ProjectHelperControlSet categoryPosition = new ProjectHelperControlSet(); }
    internal sealed class ProjectInfoControlSet { private ProjectInfoControlSet() { } protected internal static readonly ProjectInfoControlSet categoryPosition = new ProjectInfoControlSet(); }
    /// <summary>
    /// The first read of ProjectInvokerControlSet.categoryPosition from any thread may run the
    /// initialization of the type. An initializer that throws makes every later read throw
    /// TypeInitializationException; this one does nothing but allocate an empty object.
    /// </summary>
    internal sealed class ProjectInvokerControlSet { private ProjectInvokerControlSet() { } internal static readonly ProjectInvokerControlSet categoryPosition = new ProjectInvokerControlSet(); }
    internal sealed class ProjectInvokerGroupConverter { private ProjectInvokerGroupConverter() { } protected internal static readonly ProjectInvokerGroupConverter categoryPosition = new ProjectInvokerGroupConverter(); }
    internal sealed class ProjectLayoutControlSet { private ProjectLayoutControlSet() { } protected internal static readonly ProjectLayoutControlSet categoryPosition = new ProjectLayoutControlSet(); }
    /// <summary>
    /// ProjectListControlSet.categoryPosition is the same object on every read. Caching it in a
    /// local or another field and comparing by reference later gives the same result as comparing
    /// against the field directly.
    /// </summary>
    internal sealed class ProjectListControlSet { private ProjectListControlSet() { } internal static readonly ProjectListControlSet categoryPosition = new ProjectListControlSet(); }
    internal sealed class ProjectListGroupConverter { private ProjectListGroupConverter() { } protected internal static readonly ProjectListGroupConverter categoryPosition = new ProjectListGroupConverter(); }
    internal sealed class ProjectLoaderControlSet { private ProjectLoaderControlSet() { } internal static readonly ProjectLoaderControlSet categoryPosition = new ProjectLoaderControlSet(); }
    internal sealed class ProjectManagerControlSet { private ProjectManagerControlSet() { } internal static readonly ProjectManagerControlSet categoryPosition = new ProjectManagerControlSet(); }
    internal sealed class ProjectManagerGroupConverter { private ProjectManagerGroupConverter() { } internal static readonly ProjectManagerGroupConverter categoryPosition = new ProjectManagerGroupConverter(); }
    internal sealed class ProjectOptionsControlSet { private ProjectOptionsControlSet() { } internal static readonly ProjectOptionsControlSet categoryPosition = new ProjectOptionsControlSet(); }
    /// <summary>
    /// The class is sealed and its constructor private, so the number of ProjectProviderControlSet
    /// instances equals the number of its static fields that construct the type, which is one.
    /// </summary>
    internal sealed class ProjectProviderControlSet { private ProjectProviderControlSet() { } internal static readonly ProjectProviderControlSet categoryPosition = new ProjectProviderControlSet(); }
    internal sealed class ProjectProviderGroupConverter { private ProjectProviderGroupConverter() { } internal static readonly ProjectProviderGroupConverter categoryPosition = new ProjectProviderGroupConverter(); }
    internal sealed class ProjectQueueControlSet { private ProjectQueueControlSet() { } protected internal static readonly ProjectQueueControlSet categoryPosition = new ProjectQueueControlSet(); }
    /// <summary>
    /// Like every type here, ProjectResolverControlSet exposes its instance through a field rather
    /// than a property, so a read is a direct field access and no accessor code runs.
    /// </summary>
    internal sealed class ProjectResolverControlSet { private ProjectResolverControlSet() { } internal static readonly ProjectResolverControlSet categoryPosition = new ProjectResolverControlSet(); }
    internal sealed class ProjectScopeControlSet { private ProjectScopeControlSet() { } internal static readonly ProjectScopeControlSet categoryPosition = new ProjectScopeControlSet(); }
    internal sealed class ProjectScopeGroupConverter { private ProjectScopeGroupConverter() { } internal static readonly ProjectScopeGroupConverter categoryPosition = new ProjectScopeGroupConverter(); }
    /// <summary>
    /// None of these classes is marked serializable, and a serializer that builds a new object
    /// could not restore the identity of categoryPosition anyway, because a new object is never
    /// reference-equal to it.
    /// </summary>
    internal sealed class ProjectSerializerControlSet { private ProjectSerializerControlSet() { } internal static readonly ProjectSerializerControlSet categoryPosition = new ProjectSerializerControlSet(); }
    internal sealed class ProjectServiceControlSet { private ProjectServiceControlSet() { } internal static readonly ProjectServiceControlSet categoryPosition = new ProjectServiceControlSet(); }
    internal sealed class ProjectServiceGroupConverter { private ProjectServiceGroupConverter() { } protected internal static readonly ProjectServiceGroupConverter categoryPosition = new ProjectServiceGroupConverter(); }
    /// <summary>
    /// protected internal combines protected and internal with or, so its reach is the union of
    /// derived classes anywhere and this assembly. sealed removes the first part, leaving only the
    /// assembly.
    /// </summary>
    internal sealed class ProjectSetControlSet { private ProjectSetControlSet() { } protected internal static readonly ProjectSetControlSet categoryPosition = new ProjectSetControlSet(); }
    internal sealed class ProjectSettingsControlSet { private ProjectSettingsControlSet() { } internal static readonly ProjectSettingsControlSet categoryPosition = new ProjectSettingsControlSet(); }
    internal sealed class ProjectSiteControlSet { private ProjectSiteControlSet() { } protected internal static readonly ProjectSiteControlSet categoryPosition = new ProjectSiteControlSet(); }
    /// <summary>
    /// ProjectSiteGroupConverter pairs with ProjectSiteControlSet above. Both fields use protected
    /// internal, and the two instances remain unrelated despite the shared stem and modifier.
    /// </summary>
    internal sealed class ProjectSiteGroupConverter { private ProjectSiteGroupConverter() { } protected internal static readonly ProjectSiteGroupConverter categoryPosition = new ProjectSiteGroupConverter(); }
    internal sealed class ProjectStackControlSet { private ProjectStackControlSet() { } protected internal static readonly ProjectStackControlSet categoryPosition = new ProjectStackControlSet(); }
    internal sealed class ProjectStreamControlSet { private ProjectStreamControlSet() { } internal static readonly ProjectStreamControlSet categoryPosition = new ProjectStreamControlSet(); }
    internal sealed class ProjectTableControlSet { private ProjectTableControlSet() { } protected internal static readonly ProjectTableControlSet categoryPosition = new ProjectTableControlSet(); }
    internal sealed class ProjectTokenControlSet { private ProjectTokenControlSet() { } internal static readonly ProjectTokenControlSet categoryPosition = new ProjectTokenControlSet(); }
    /// <summary>
    /// The field initializer is written inline rather than as an assignment in a static
    /// constructor, which leaves the runtime free to initialize ProjectTreeControlSet early. Adding
    /// a static constructor would tie initialization to the first access but would not change which
    /// object the field holds.
    /// </summary>
    internal sealed class ProjectTreeControlSet { private ProjectTreeControlSet() { } internal static readonly ProjectTreeControlSet categoryPosition = new ProjectTreeControlSet(); }
    internal sealed class ProjectTypeControlSet { private ProjectTypeControlSet() { } protected internal static readonly ProjectTypeControlSet categoryPosition = new ProjectTypeControlSet(); }
    /// <summary>
    /// The last Project-prefixed type. ProjectTypeGroupConverter.categoryPosition and
    /// ProjectTypeControlSet.categoryPosition above are separate objects of separate types.
    /// </summary>
    internal sealed class ProjectTypeGroupConverter { private ProjectTypeGroupConverter() { } protected internal static readonly ProjectTypeGroupConverter categoryPosition = new ProjectTypeGroupConverter(); }
    /// <summary>
    /// The Queue-prefixed types begin here. QueueAttributeControlSet and
    /// QueueAttributeGroupConverter both use protected internal and otherwise follow the same
    /// one-instance shape.
    /// </summary>
    internal sealed class QueueAttributeControlSet { private QueueAttributeControlSet() { } protected internal static readonly QueueAttributeControlSet categoryPosition = new QueueAttributeControlSet(); }
    internal sealed class QueueAttributeGroupConverter { private QueueAttributeGroupConverter() { } protected internal static readonly QueueAttributeGroupConverter categoryPosition = new QueueAttributeGroupConverter(); }
    internal sealed class QueueCollectionControlSet { private QueueCollectionControlSet() { } internal static readonly QueueCollectionControlSet categoryPosition = new QueueCollectionControlSet(); }
    internal sealed class QueueCollectionGroupConverter { private QueueCollectionGroupConverter() { } protected internal static readonly QueueCollectionGroupConverter categoryPosition = new QueueCollectionGroupConverter(); }
    internal sealed class QueueContextControlSet { private QueueContextControlSet() { } protected internal static readonly QueueContextControlSet categoryPosition = new QueueContextControlSet(); }
    internal sealed class QueueContextGroupConverter { private QueueContextGroupConverter() { } protected internal static readonly QueueContextGroupConverter categoryPosition = new QueueContextGroupConverter(); }
    /// <summary>
    /// QueueControlSet, with no middle word, is a separate type from QueueQueueControlSet further
    /// down; names that read alike still give distinct types and distinct instances.
    /// </summary>
    internal sealed class QueueControlSet { private QueueControlSet() { } protected internal static readonly QueueControlSet categoryPosition = new QueueControlSet(); }
    internal sealed class QueueConverterControlSet { private QueueConverterControlSet() { } internal static readonly QueueConverterControlSet categoryPosition = new QueueConverterControlSet(); }
    internal sealed class QueueDesignerControlSet { private QueueDesignerControlSet() { } protected internal static readonly QueueDesignerControlSet categoryPosition = new QueueDesignerControlSet(); }
    /// <summary>
    /// QueueDictionaryControlSet holds two instances, categoryPosition (internal) and parentQuery
    /// (protected internal), while QueueDictionaryGroupConverter on the next line holds only one. A
    /// caller that must recognise every QueueDictionaryControlSet value has to handle both
    /// references or use a type test.
    /// </summary>
    internal sealed class QueueDictionaryControlSet { private QueueDictionaryControlSet() { } internal static readonly QueueDictionaryControlSet categoryPosition = new QueueDictionaryControlSet(); protected internal static readonly QueueDictionaryControlSet parentQuery = new QueueDictionaryControlSet(); }
    internal sealed class QueueDictionaryGroupConverter { private QueueDictionaryGroupConverter() { } internal static readonly QueueDictionaryGroupConverter categoryPosition = new QueueDictionaryGroupConverter(); }
    internal sealed class QueueEditorControlSet { private QueueEditorControlSet() { } protected internal static readonly QueueEditorControlSet categoryPosition = new QueueEditorControlSet(); }
    internal sealed class QueueEventArgsControlSet { private QueueEventArgsControlSet() { } internal static readonly QueueEventArgsControlSet categoryPosition = new QueueEventArgsControlSet(); }
    internal sealed class QueueFactoryControlSet { private QueueFactoryControlSet() { } internal static readonly QueueFactoryControlSet categoryPosition = new QueueFactoryControlSet(); }
    internal sealed class QueueFactoryGroupConverter { private QueueFactoryGroupConverter() { } protected internal static readonly QueueFactoryGroupConverter categoryPosition = new QueueFactoryGroupConverter(); }
    internal sealed class QueueHelperControlSet { private QueueHelperControlSet() { } protected internal static readonly QueueHelperControlSet categoryPosition = new QueueHelperControlSet(); }
    internal sealed class QueueInfoControlSet { private QueueInfoControlSet() { } protected internal static readonly QueueInfoControlSet categoryPosition = new QueueInfoControlSet(); }
    /// <summary>
    /// An is test against QueueInvokerControlSet returns false for null. Code that checks the type
    /// first therefore needs no separate null check before treating the value as categoryPosition.
    /// </summary>
    internal sealed class QueueInvokerControlSet { private QueueInvokerControlSet() { } internal static readonly QueueInvokerControlSet categoryPosition = new QueueInvokerControlSet(); }
    internal sealed class QueueInvokerGroupConverter { private QueueInvokerGroupConverter() { } protected internal static readonly QueueInvokerGroupConverter categoryPosition = new QueueInvokerGroupConverter(); }
    internal sealed class QueueLayoutControlSet { private QueueLayoutControlSet() { } protected internal static readonly QueueLayoutControlSet categoryPosition = new QueueLayoutControlSet(); }
    internal sealed class QueueLayoutGroupConverter { private QueueLayoutGroupConverter() { } protected internal static readonly QueueLayoutGroupConverter categoryPosition = new QueueLayoutGroupConverter(); }
    internal sealed class QueueListControlSet { private QueueListControlSet() { } protected internal static readonly QueueListControlSet categoryPosition = new QueueListControlSet(); }
    /// <summary>
    /// QueueLoaderControlSet and QueueLoaderGroupConverter below it use different field modifiers,
    /// internal and protected internal, yet code in this assembly reads both fields in the same
    /// way.
    /// </summary>
    internal sealed class QueueLoaderControlSet { private QueueLoaderControlSet() { } internal static readonly QueueLoaderControlSet categoryPosition = new QueueLoaderControlSet(); }
    internal sealed class QueueLoaderGroupConverter { private QueueLoaderGroupConverter() { } protected internal static readonly QueueLoaderGroupConverter categoryPosition = new QueueLoaderGroupConverter(); }
    internal sealed class QueueManagerControlSet { private QueueManagerControlSet() { } protected internal static readonly QueueManagerControlSet categoryPosition = new QueueManagerControlSet(); }
    internal sealed class QueueManagerGroupConverter { private QueueManagerGroupConverter() { } internal static readonly QueueManagerGroupConverter categoryPosition = new QueueManagerGroupConverter(); }
    internal sealed class QueueOptionsControlSet { private QueueOptionsControlSet() { } protected internal static readonly QueueOptionsControlSet categoryPosition = new QueueOptionsControlSet(); }
    internal sealed class QueueOptionsGroupConverter { private QueueOptionsGroupConverter() { } protected internal static readonly QueueOptionsGroupConverter categoryPosition = new QueueOptionsGroupConverter(); }
    internal sealed class QueueProviderControlSet { private QueueProviderControlSet() { } internal static readonly QueueProviderControlSet categoryPosition = new QueueProviderControlSet(); }
    /// <summary>
    /// QueueQueueControlSet repeats its stem in its name but has the same shape as every neighbour:
    /// one private constructor and one internal categoryPosition instance.
    /// </summary>
    internal sealed class QueueQueueControlSet { private QueueQueueControlSet() { } internal static readonly QueueQueueControlSet categoryPosition = new QueueQueueControlSet(); }
    internal sealed class QueueResolverControlSet { private QueueResolverControlSet() { } internal static readonly QueueResolverControlSet categoryPosition = new QueueResolverControlSet(); }
    internal sealed class QueueScopeControlSet { private QueueScopeControlSet() { } internal static readonly QueueScopeControlSet categoryPosition = new QueueScopeControlSet(); }
    internal sealed class QueueScopeGroupConverter { private QueueScopeGroupConverter() { } protected internal static readonly QueueScopeGroupConverter categoryPosition = new QueueScopeGroupConverter(); }
    internal sealed class QueueSerializerControlSet { private QueueSerializerControlSet() { } internal static readonly QueueSerializerControlSet categoryPosition = new QueueSerializerControlSet(); }
    internal sealed class QueueServiceControlSet { private QueueServiceControlSet() { } internal static readonly QueueServiceControlSet categoryPosition = new QueueServiceControlSet(); }
    /// <summary>
    /// categoryPosition is static, so it belongs to QueueSetControlSet rather than to any instance.
    /// C# accepts only a read through the type name; a read qualified by an instance does not
    /// compile.
    /// </summary>
    internal sealed class QueueSetControlSet { private QueueSetControlSet() { } protected internal static readonly QueueSetControlSet categoryPosition = new QueueSetControlSet(); }
    internal sealed class QueueSettingsControlSet { private QueueSettingsControlSet() { } internal static readonly QueueSettingsControlSet categoryPosition = new QueueSettingsControlSet(); }
    internal sealed class QueueSettingsGroupConverter { private QueueSettingsGroupConverter() { } protected internal static readonly QueueSettingsGroupConverter categoryPosition = new QueueSettingsGroupConverter(); }
    internal sealed class QueueSiteControlSet { private QueueSiteControlSet() { } protected internal static readonly QueueSiteControlSet categoryPosition = new QueueSiteControlSet(); }
    internal sealed class QueueStackControlSet { private QueueStackControlSet() { } protected internal static readonly QueueStackControlSet categoryPosition = new QueueStackControlSet(); }
    internal sealed class QueueStreamControlSet { private QueueStreamControlSet() { } protected internal static readonly QueueStreamControlSet categoryPosition = new QueueStreamControlSet(); }
    /// <summary>
    /// QueueStreamGroupConverter keeps categoryPosition internal, while QueueStreamControlSet above
    /// uses protected internal; either modifier gives access from this assembly only.
    /// </summary>
    internal sealed class QueueStreamGroupConverter { private QueueStreamGroupConverter() { } internal static readonly QueueStreamGroupConverter categoryPosition = new QueueStreamGroupConverter(); }
    internal sealed class QueueTableControlSet { private QueueTableControlSet() { } internal static readonly QueueTableControlSet categoryPosition = new QueueTableControlSet(); }
    internal sealed class QueueTokenControlSet { private QueueTokenControlSet() { } protected internal static readonly QueueTokenControlSet categoryPosition = new QueueTokenControlSet(); }
    internal sealed class QueueTreeControlSet { private QueueTreeControlSet() { } protected internal static readonly QueueTreeControlSet categoryPosition = new QueueTreeControlSet(); }
    /// <summary>
    /// The last Queue-prefixed type. QueueTypeControlSet has its own single instance, with no tie
    /// to ProcessTypeControlSet, ProjectTypeControlSet or PluginTypeControlSet.
    /// </summary>
    internal sealed class QueueTypeControlSet { private QueueTypeControlSet() { } protected internal static readonly QueueTypeControlSet categoryPosition = new QueueTypeControlSet(); }
    /// <summary>
    /// The Reference-prefixed types start here, with ReferenceAttributeControlSet and its one
    /// internal categoryPosition instance.
    /// </summary>
    internal sealed class ReferenceAttributeControlSet { private ReferenceAttributeControlSet() { } internal static readonly ReferenceAttributeControlSet categoryPosition = new ReferenceAttributeControlSet(); }
    internal sealed class ReferenceCollectionControlSet { private ReferenceCollectionControlSet() { } internal static readonly ReferenceCollectionControlSet categoryPosition = new ReferenceCollectionControlSet(); }
    internal sealed class ReferenceContextControlSet { private ReferenceContextControlSet() { } protected internal static readonly ReferenceContextControlSet categoryPosition = new ReferenceContextControlSet(); }
    internal sealed class ReferenceContextGroupConverter { private ReferenceContextGroupConverter() { } protected internal static readonly ReferenceContextGroupConverter categoryPosition = new ReferenceContextGroupConverter(); }
    /// <summary>
    /// ReferenceControlSet, like ReferenceGroupConverter further down, drops the middle word. Its
    /// instance stays distinct from ReferenceConverterControlSet and from every other
    /// Reference-prefixed type.
    /// </summary>
    internal sealed class ReferenceControlSet { private ReferenceControlSet() { } protected internal static readonly ReferenceControlSet categoryPosition = new ReferenceControlSet(); }
    internal sealed class ReferenceConverterControlSet { private ReferenceConverterControlSet() { } internal static readonly ReferenceConverterControlSet categoryPosition = new ReferenceConverterControlSet(); }
    internal sealed class ReferenceConverterGroupConverter { private ReferenceConverterGroupConverter() { } protected internal static readonly ReferenceConverterGroupConverter categoryPosition = new ReferenceConverterGroupConverter(); }
    internal sealed class ReferenceDesignerControlSet { private ReferenceDesignerControlSet() { } protected internal static readonly ReferenceDesignerControlSet categoryPosition = new ReferenceDesignerControlSet(); }
    /// <summary>
    /// ReferenceDictionaryControlSet uses protected internal on categoryPosition and internal on
    /// parentQuery, and both have the same reach. As in the other two-instance classes, the pair
    /// can be separated only by reference, never by type.
    /// </summary>
    internal sealed class ReferenceDictionaryControlSet { private ReferenceDictionaryControlSet() { } protected internal static readonly ReferenceDictionaryControlSet categoryPosition = new ReferenceDictionaryControlSet(); internal static readonly ReferenceDictionaryControlSet parentQuery = new ReferenceDictionaryControlSet(); }
    internal sealed class ReferenceDictionaryGroupConverter { private ReferenceDictionaryGroupConverter() { } internal static readonly ReferenceDictionaryGroupConverter categoryPosition = new ReferenceDictionaryGroupConverter(); }
    internal sealed class ReferenceEditorControlSet { private ReferenceEditorControlSet() { } protected internal static readonly ReferenceEditorControlSet categoryPosition = new ReferenceEditorControlSet(); }
    internal sealed class ReferenceEditorGroupConverter { private ReferenceEditorGroupConverter() { } internal static readonly ReferenceEditorGroupConverter categoryPosition = new ReferenceEditorGroupConverter(); }
    internal sealed class ReferenceEventArgsControlSet { private ReferenceEventArgsControlSet() { } protected internal static readonly ReferenceEventArgsControlSet categoryPosition = new ReferenceEventArgsControlSet(); }
    /// <summary>
    /// ReferenceEventArgsControlSet and ReferenceEventArgsGroupConverter share the EventArgs stem,
    /// but neither derives from System.EventArgs. Both derive only from object, so neither can be
    /// passed where an EventArgs is expected.
    /// </summary>
    internal sealed class ReferenceEventArgsGroupConverter { private ReferenceEventArgsGroupConverter() { } protected internal static readonly ReferenceEventArgsGroupConverter categoryPosition = new ReferenceEventArgsGroupConverter(); }
    internal sealed class ReferenceFactoryControlSet { private ReferenceFactoryControlSet() { } protected internal static readonly ReferenceFactoryControlSet categoryPosition = new ReferenceFactoryControlSet(); }
    internal sealed class ReferenceFactoryGroupConverter { private ReferenceFactoryGroupConverter() { } internal static readonly ReferenceFactoryGroupConverter categoryPosition = new ReferenceFactoryGroupConverter(); }
    internal sealed class ReferenceGroupConverter { private ReferenceGroupConverter() { } protected internal static readonly ReferenceGroupConverter categoryPosition = new ReferenceGroupConverter(); }
    internal sealed class ReferenceHelperControlSet { private ReferenceHelperControlSet() { } protected internal static readonly ReferenceHelperControlSet categoryPosition = new ReferenceHelperControlSet(); }
    /// <summary>
    /// Instances never differ, so the constructor takes no parameters and has an empty body. Any
    /// body added to it would run once for each static field that calls it, which here is once.
    /// </summary>
    internal sealed class ReferenceInfoControlSet { private ReferenceInfoControlSet() { } internal static readonly ReferenceInfoControlSet categoryPosition = new ReferenceInfoControlSet(); }
    internal sealed class ReferenceInvokerControlSet { private ReferenceInvokerControlSet() { } protected internal static readonly ReferenceInvokerControlSet categoryPosition = new ReferenceInvokerControlSet(); }
    internal sealed class ReferenceLayoutControlSet { private ReferenceLayoutControlSet() { } protected internal static readonly ReferenceLayoutControlSet categoryPosition = new ReferenceLayoutControlSet(); }
    internal sealed class ReferenceLayoutGroupConverter { private ReferenceLayoutGroupConverter() { } protected internal static readonly ReferenceLayoutGroupConverter categoryPosition = new ReferenceLayoutGroupConverter(); }
    internal sealed class ReferenceListControlSet { private ReferenceListControlSet() { } protected internal static readonly ReferenceListControlSet categoryPosition = new ReferenceListControlSet(); }
    internal sealed class ReferenceListGroupConverter { private ReferenceListGroupConverter() { } protected internal static readonly ReferenceListGroupConverter categoryPosition = new ReferenceListGroupConverter(); }
    internal sealed class ReferenceLoaderControlSet { private ReferenceLoaderControlSet() { } internal static readonly ReferenceLoaderControlSet categoryPosition = new ReferenceLoaderControlSet(); }
    internal sealed class ReferenceLoaderGroupConverter { private ReferenceLoaderGroupConverter() { } protected internal static readonly ReferenceLoaderGroupConverter categoryPosition = new ReferenceLoaderGroupConverter(); }
    internal sealed class ReferenceManagerControlSet { private ReferenceManagerControlSet() { } protected internal static readonly ReferenceManagerControlSet categoryPosition = new ReferenceManagerControlSet(); }
    internal sealed class ReferenceManagerGroupConverter { private ReferenceManagerGroupConverter() { } protected internal static readonly ReferenceManagerGroupConverter categoryPosition = new ReferenceManagerGroupConverter(); }
    internal sealed class ReferenceOptionsControlSet { private ReferenceOptionsControlSet() { } protected internal static readonly ReferenceOptionsControlSet categoryPosition = new ReferenceOptionsControlSet(); }
    /// <summary>
    /// ReferenceProviderControlSet and ReferenceProviderGroupConverter both use internal. Matching
    /// modifiers and stems do not make the objects interchangeable, because each field is typed as
    /// its own class.
    /// </summary>
    internal sealed class ReferenceProviderControlSet { private ReferenceProviderControlSet() { } internal static readonly ReferenceProviderControlSet categoryPosition = new ReferenceProviderControlSet(); }
    internal sealed class ReferenceProviderGroupConverter { private ReferenceProviderGroupConverter() { } internal static readonly ReferenceProviderGroupConverter categoryPosition = new ReferenceProviderGroupConverter(); }
    /// <summary>
    /// ReferenceQueueControlSet is unrelated to QueueControlSet and to ReferenceControlSet; joining
    /// two stems in a name creates no relation in the type system.
    /// </summary>
    internal sealed class ReferenceQueueControlSet { private ReferenceQueueControlSet() { } internal static readonly ReferenceQueueControlSet categoryPosition = new ReferenceQueueControlSet(); }
    internal sealed class ReferenceResolverControlSet { private ReferenceResolverControlSet() { } protected internal static readonly ReferenceResolverControlSet categoryPosition = new ReferenceResolverControlSet(); }
    internal sealed class ReferenceResolverGroupConverter { private ReferenceResolverGroupConverter() { } internal static readonly ReferenceResolverGroupConverter categoryPosition = new ReferenceResolverGroupConverter(); }
    internal sealed class ReferenceScopeControlSet { private ReferenceScopeControlSet() { } internal static readonly ReferenceScopeControlSet categoryPosition = new ReferenceScopeControlSet(); }
    internal sealed class ReferenceSerializerControlSet { private ReferenceSerializerControlSet() { } protected internal static readonly ReferenceSerializerControlSet categoryPosition = new ReferenceSerializerControlSet(); }
    internal sealed class ReferenceServiceControlSet { private ReferenceServiceControlSet() { } internal static readonly ReferenceServiceControlSet categoryPosition = new ReferenceServiceControlSet(); }
    internal sealed class ReferenceSetControlSet { private ReferenceSetControlSet() { } protected internal static readonly ReferenceSetControlSet categoryPosition = new ReferenceSetControlSet(); }
    /// <summary>
    /// ReferenceSetGroupConverter.categoryPosition is internal. Like every field here, it is
    /// initialized with a new object of its own class, never with null or with an instance of
    /// another type.
    /// </summary>
    internal sealed class ReferenceSetGroupConverter { private ReferenceSetGroupConverter() { } internal static readonly ReferenceSetGroupConverter categoryPosition = new ReferenceSetGroupConverter(); }
    internal sealed class ReferenceSettingsControlSet { private ReferenceSettingsControlSet() { } internal static readonly ReferenceSettingsControlSet categoryPosition = new ReferenceSettingsControlSet(); }
    internal sealed class ReferenceSettingsGroupConverter { private ReferenceSettingsGroupConverter() { } protected internal static readonly ReferenceSettingsGroupConverter categoryPosition = new ReferenceSettingsGroupConverter(); }
    internal sealed class ReferenceSiteControlSet { private ReferenceSiteControlSet() { } internal static readonly ReferenceSiteControlSet categoryPosition = new ReferenceSiteControlSet(); }
    internal sealed class ReferenceStackControlSet { private ReferenceStackControlSet() { } protected internal static readonly ReferenceStackControlSet categoryPosition = new ReferenceStackControlSet(); }
    /// <summary>
    /// The object has no state, so two reads of ReferenceStreamControlSet.categoryPosition
    /// separated by any amount of other work see the same, unchanged instance.
    /// </summary>
    internal sealed class ReferenceStreamControlSet { private ReferenceStreamControlSet() { } protected internal static readonly ReferenceStreamControlSet categoryPosition = new ReferenceStreamControlSet(); }
    internal sealed class ReferenceStreamGroupConverter { private ReferenceStreamGroupConverter() { } protected internal static readonly ReferenceStreamGroupConverter categoryPosition = new ReferenceStreamGroupConverter(); }
    internal sealed class ReferenceTableControlSet { private ReferenceTableControlSet() { } protected internal static readonly ReferenceTableControlSet categoryPosition = new ReferenceTableControlSet(); }
    internal sealed class ReferenceTokenControlSet { private ReferenceTokenControlSet() { } internal static readonly ReferenceTokenControlSet categoryPosition = new ReferenceTokenControlSet(); }
    /// <summary>
    /// ReferenceTreeControlSet and ReferenceTreeGroupConverter below it each expose a field named
    /// categoryPosition. Code picks one by naming the type, as in
    /// ReferenceTreeControlSet.categoryPosition.
    /// </summary>
    internal sealed class ReferenceTreeControlSet { private ReferenceTreeControlSet() { } internal static readonly ReferenceTreeControlSet categoryPosition = new ReferenceTreeControlSet(); }
    internal sealed class ReferenceTreeGroupConverter { private ReferenceTreeGroupConverter() { } protected internal static readonly ReferenceTreeGroupConverter categoryPosition = new ReferenceTreeGroupConverter(); }
    internal sealed class ReferenceTypeControlSet { private ReferenceTypeControlSet() { } protected internal static readonly ReferenceTypeControlSet categoryPosition = new ReferenceTypeControlSet(); }
    /// <summary>
    /// The last Reference-prefixed type. Its categoryPosition uses protected internal, which, as
    /// for every field in the namespace, reaches this assembly only.
    /// </summary>
    internal sealed class ReferenceTypeGroupConverter { private ReferenceTypeGroupConverter() { } protected internal static readonly ReferenceTypeGroupConverter categoryPosition = new ReferenceTypeGroupConverter(); }
    /// <summary>
    /// The Registry-prefixed types begin here. RegistryAttributeControlSet and
    /// RegistryAttributeGroupConverter follow the same one-instance shape, with different but
    /// equivalent field modifiers.
    /// </summary>
    internal sealed class RegistryAttributeControlSet { private RegistryAttributeControlSet() { } internal static readonly RegistryAttributeControlSet categoryPosition = new RegistryAttributeControlSet(); }
    internal sealed class RegistryAttributeGroupConverter { private RegistryAttributeGroupConverter() { } protected internal static readonly RegistryAttributeGroupConverter categoryPosition = new RegistryAttributeGroupConverter(); }
    internal sealed class RegistryCollectionControlSet { private RegistryCollectionControlSet() { } protected internal static readonly RegistryCollectionControlSet categoryPosition = new RegistryCollectionControlSet(); }
    internal sealed class RegistryCollectionGroupConverter { private RegistryCollectionGroupConverter() { } protected internal static readonly RegistryCollectionGroupConverter categoryPosition = new RegistryCollectionGroupConverter(); }
    internal sealed class RegistryContextControlSet { private RegistryContextControlSet() { } protected internal static readonly RegistryContextControlSet categoryPosition = new RegistryContextControlSet(); }
    /// <summary>
    /// RegistryControlSet has no middle word in its name and is unrelated to
    /// RegistryContextControlSet above and to RegistryConverterControlSet below.
    /// </summary>
    internal sealed class RegistryControlSet { private RegistryControlSet() { } protected internal static readonly RegistryControlSet categoryPosition = new RegistryControlSet(); }
    internal sealed class RegistryConverterControlSet { private RegistryConverterControlSet() { } internal static readonly RegistryConverterControlSet categoryPosition = new RegistryConverterControlSet(); }
    internal sealed class RegistryConverterGroupConverter { private RegistryConverterGroupConverter() { } protected internal static readonly RegistryConverterGroupConverter categoryPosition = new RegistryConverterGroupConverter(); }
    internal sealed class RegistryDesignerControlSet { private RegistryDesignerControlSet() { } internal static readonly RegistryDesignerControlSet categoryPosition = new RegistryDesignerControlSet(); }
    /// <summary>
    /// RegistryDesignerControlSet and RegistryDesignerGroupConverter both use internal fields. Each
    /// initializes independently, so reading one does not initialize the other.
    /// </summary>
    internal sealed class RegistryDesignerGroupConverter { private RegistryDesignerGroupConverter() { } internal static readonly RegistryDesignerGroupConverter categoryPosition = new RegistryDesignerGroupConverter(); }
    internal sealed class RegistryDictionaryControlSet { private RegistryDictionaryControlSet() { } internal static readonly RegistryDictionaryControlSet categoryPosition = new RegistryDictionaryControlSet(); }
    internal sealed class RegistryDictionaryGroupConverter { private RegistryDictionaryGroupConverter() { } protected internal static readonly RegistryDictionaryGroupConverter categoryPosition = new RegistryDictionaryGroupConverter(); }
    internal sealed class RegistryEditorControlSet { private RegistryEditorControlSet() { } protected internal static readonly RegistryEditorControlSet categoryPosition = new RegistryEditorControlSet(); }
    internal sealed class RegistryEditorGroupConverter { private RegistryEditorGroupConverter() { } protected internal static readonly RegistryEditorGroupConverter categoryPosition = new RegistryEditorGroupConverter(); }
    /// <summary>
    /// RegistryEventArgsControlSet, like its Reference counterpart, derives only from object, so it
    /// cannot stand in for a System.EventArgs argument.
    /// </summary>
    internal sealed class RegistryEventArgsControlSet { private RegistryEventArgsControlSet() { } protected internal static readonly RegistryEventArgsControlSet categoryPosition = new RegistryEventArgsControlSet(); }
    internal sealed class RegistryEventArgsGroupConverter { private RegistryEventArgsGroupConverter() { } protected internal static readonly RegistryEventArgsGroupConverter categoryPosition = new RegistryEventArgsGroupConverter(); }
    internal sealed class RegistryFactoryControlSet { private RegistryFactoryControlSet() { } internal static readonly RegistryFactoryControlSet categoryPosition = new RegistryFactoryControlSet(); }
    internal sealed class RegistryHelperControlSet { private RegistryHelperControlSet() { } protected internal static readonly RegistryHelperControlSet categoryPosition = new RegistryHelperControlSet(); }
    internal sealed class RegistryHelperGroupConverter { private RegistryHelperGroupConverter() { } protected internal static readonly RegistryHelperGroupConverter categoryPosition = new RegistryHelperGroupConverter(); }
    internal sealed class RegistryInfoControlSet { private RegistryInfoControlSet() { } protected internal static readonly RegistryInfoControlSet categoryPosition = new RegistryInfoControlSet(); }
    /// <summary>
    /// RegistryInvokerControlSet uses protected internal and RegistryInvokerGroupConverter below
    /// uses internal; the difference affects no caller.
    /// </summary>
    internal sealed class RegistryInvokerControlSet { private RegistryInvokerControlSet() { } protected internal static readonly RegistryInvokerControlSet categoryPosition = new RegistryInvokerControlSet(); }
    internal sealed class RegistryInvokerGroupConverter { private RegistryInvokerGroupConverter() { } internal static readonly RegistryInvokerGroupConverter categoryPosition = new RegistryInvokerGroupConverter(); }
    internal sealed class RegistryLayoutControlSet { private RegistryLayoutControlSet() { } protected internal static readonly RegistryLayoutControlSet categoryPosition = new RegistryLayoutControlSet(); }
    internal sealed class RegistryLayoutGroupConverter { private RegistryLayoutGroupConverter() { } internal static readonly RegistryLayoutGroupConverter categoryPosition = new RegistryLayoutGroupConverter(); }
    /// <summary>
    /// RegistryListControlSet, the final declaration, adds one more sealed type with a single
    /// internal categoryPosition. No type in the namespace does any run-time work beyond allocating
    /// its own instances when it is first initialized.
    /// </summary>
    internal sealed class RegistryListControlSet { private RegistryListControlSet() { } internal static readonly RegistryListControlSet categoryPosition = new RegistryListControlSet(); }
}
