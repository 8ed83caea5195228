#pragma warning disable CS0436 // Type conflicts with imported type
namespace DRDModeler
{
    /// <summary>
    /// DeviceControlSet declares no constructor, so the compiler gives it a public parameterless
    /// one. Because the class is internal, instances can only be created inside this assembly. An
    /// instance carries no data of its own, since the only field is static, so two instances differ
    /// only by reference identity.
    /// </summary>
    internal sealed class DeviceControlSet
    {
        
        /// <summary>
        /// Starts as null because a static field of reference type defaults to null and nothing
        /// assigns it. A readonly static can only be set by an initializer or a static constructor
        /// of this same class. So DeviceControlSet.categoryPosition == null is true, and calling
        /// categoryPosition.ToString() throws NullReferenceException.
        /// </summary>
        internal static readonly DeviceControlSet categoryPosition;
    }

    /// <summary>
    /// Has the same shape as the ControlSet classes. Despite its name it holds no conversion logic
    /// and derives only from object, so it offers only the members every object has: Equals,
    /// GetHashCode, ToString and GetType.
    /// </summary>
    internal sealed class DeploymentTypeGroupConverter
    {
        /// <summary>
        /// Marked protected internal, but no type can derive from a sealed class, so the protected
        /// half grants no extra reach. The code that can read it is exactly the code inside this
        /// assembly, as for a plain internal field.
        /// </summary>
        protected internal static readonly DeploymentTypeGroupConverter categoryPosition;
    }

    internal sealed class DeviceAttributeControlSet
    {
        
        /// <summary>
        /// Reflection treats both internal and protected internal as non-public. So
        /// typeof(DeviceAttributeControlSet).GetField("categoryPosition", BindingFlags.Static |
        /// BindingFlags.NonPublic) finds this field, while the same lookup with BindingFlags.Public
        /// returns null.
        /// </summary>
        protected internal static readonly DeviceAttributeControlSet categoryPosition;
    }

    internal sealed class DeviceAttributeGroupConverter
    {
        
        /// <summary>
        /// The field's type is a class, so a field of the enclosing type causes no layout cycle. A
        /// static member also lives apart from instances, so there is one reference slot per type,
        /// not one per object.
        /// </summary>
        protected internal static readonly DeviceAttributeGroupConverter categoryPosition;
    }

    internal sealed class DeviceCollectionControlSet
    {
        
        /// <summary>
        /// DeviceCollectionControlSet has neither a static constructor nor a field initializer, so
        /// the type has no type initializer. The first read of this field therefore runs no setup
        /// code and simply returns null.
        /// </summary>
        internal static readonly DeviceCollectionControlSet categoryPosition;
    }

    internal sealed class DeviceConverterControlSet
    {
        
        /// <summary>
        /// A read such as DeviceConverterControlSet.categoryPosition ?? new
        /// DeviceConverterControlSet() yields a new, distinct instance on each evaluation, because
        /// the field itself holds no object to return.
        /// </summary>
        internal static readonly DeviceConverterControlSet categoryPosition;
    }

    internal sealed class DeviceConverterGroupConverter
    {
        
        /// <summary>
        /// The field is static readonly, so no other class can assign to it. A line like
        /// DeviceConverterGroupConverter.categoryPosition = x elsewhere fails to compile with error
        /// CS0198, not just a warning.
        /// </summary>
        internal static readonly DeviceConverterGroupConverter categoryPosition;
    }

    internal sealed class DeviceContextControlSet
    {
        
        /// <summary>
        /// A type pattern such as DeviceContextControlSet.categoryPosition is
        /// DeviceContextControlSet evaluates to false. Type patterns do not match null, even when
        /// the declared type matches exactly.
        /// </summary>
        internal static readonly DeviceContextControlSet categoryPosition;
    }

    internal sealed class DeviceContextGroupConverter
    {
        
        /// <summary>
        /// The class overrides neither Equals nor ==, so comparisons against this field use
        /// reference equality. With the value null, object.ReferenceEquals(categoryPosition, null)
        /// returns true.
        /// </summary>
        internal static readonly DeviceContextGroupConverter categoryPosition;
    }

    internal sealed class DeviceDesignerControlSet
    {
        
        /// <summary>
        /// Using this field as the target of a lock statement throws ArgumentNullException at run
        /// time. Monitor.Enter, which lock expands to, rejects a null object.
        /// </summary>
        protected internal static readonly DeviceDesignerControlSet categoryPosition;
    }

    internal sealed class DeviceDesignerGroupConverter
    {
        
        protected internal static readonly DeviceDesignerGroupConverter categoryPosition;
    }

    internal sealed class DeviceDictionaryControlSet
    {
        
        /// <summary>
        /// Threads can read this field without synchronization. No code in the class writes it, so
        /// every thread sees null from type load onward.
        /// </summary>
        internal static readonly DeviceDictionaryControlSet categoryPosition;
    }

    internal sealed class DeviceEditorControlSet
    {
        
        protected internal static readonly DeviceEditorControlSet categoryPosition;
    }

    internal sealed class DeviceEventArgsControlSet
    {
        
        internal static readonly DeviceEventArgsControlSet categoryPosition;
    }

    /// <summary>
    /// Each new DeviceFactoryControlSet() allocates a separate object. So new
    /// DeviceFactoryControlSet() == new DeviceFactoryControlSet() is false, because reference
    /// equality compares the two allocations.
    /// </summary>
    internal sealed class DeviceFactoryControlSet
    {
        
        protected internal static readonly DeviceFactoryControlSet categoryPosition;
    }

    internal sealed class DeviceFactoryGroupConverter
    {
        
        /// <summary>
        /// Adding this field as a key, as in dict.Add(DeviceFactoryGroupConverter.categoryPosition,
        /// v) on a Dictionary keyed by this type, throws ArgumentNullException. Dictionary does not
        /// accept null keys.
        /// </summary>
        internal static readonly DeviceFactoryGroupConverter categoryPosition;
    }

    internal sealed class DeviceHelperControlSet
    {
        
        protected internal static readonly DeviceHelperControlSet categoryPosition;
    }

    internal sealed class DeviceHelperGroupConverter
    {
        
        protected internal static readonly DeviceHelperGroupConverter categoryPosition;
    }

    internal sealed class DeviceInfoControlSet
    {
        
        /// <summary>
        /// An explicit cast such as (DeviceInfoControlSet)(object)categoryPosition succeeds and
        /// yields null without an InvalidCastException, because a null reference converts to any
        /// reference type. The as operator likewise yields null.
        /// </summary>
        internal static readonly DeviceInfoControlSet categoryPosition;
    }

    internal sealed class DeviceInvokerControlSet
    {
        
        internal static readonly DeviceInvokerControlSet categoryPosition;
    }

    internal sealed class DeviceLayoutControlSet
    {
        
        /// <summary>
        /// Passing this field as a ref or out argument fails to compile (CS0199). A readonly static
        /// can only be passed that way inside the class's static constructor, and this class has
        /// none.
        /// </summary>
        internal static readonly DeviceLayoutControlSet categoryPosition;
    }

    /// <summary>
    /// Because the class is sealed, a declaration such as class X : DeviceListControlSet is
    /// rejected with CS0509. The class's shape cannot be extended by inheritance.
    /// </summary>
    internal sealed class DeviceListControlSet
    {
        
        protected internal static readonly DeviceListControlSet categoryPosition;
    }

    internal sealed class DeviceListGroupConverter
    {
        
        protected internal static readonly DeviceListGroupConverter categoryPosition;
    }

    internal sealed class DeviceLoaderControlSet
    {
        
        /// <summary>
        /// The static object.Equals(categoryPosition, other) returns true when both arguments are
        /// null. The instance call categoryPosition.Equals(other) throws instead, because its
        /// receiver is null.
        /// </summary>
        internal static readonly DeviceLoaderControlSet categoryPosition;
    }

    internal sealed class DeviceLoaderGroupConverter
    {
        
        internal static readonly DeviceLoaderGroupConverter categoryPosition;
    }

    /// <summary>
    /// Activator.CreateInstance(typeof(DeviceManagerControlSet)) succeeds because the implicit
    /// constructor is public and takes no arguments, even though the class itself is internal.
    /// </summary>
    internal sealed class DeviceManagerControlSet
    {
        
        internal static readonly DeviceManagerControlSet categoryPosition;
    }

    /// <summary>
    /// ToString on an instance falls through to object, which returns the full type name. For
    /// example, new DeviceOptionsControlSet().ToString() gives
    /// "DRDModeler.DeviceOptionsControlSet".
    /// </summary>
    internal sealed class DeviceOptionsControlSet
    {
        
        protected internal static readonly DeviceOptionsControlSet categoryPosition;
    }

    internal sealed class DeviceOptionsGroupConverter
    {
        
        protected internal static readonly DeviceOptionsGroupConverter categoryPosition;
    }

    internal sealed class DeviceProviderControlSet
    {
        
        protected internal static readonly DeviceProviderControlSet categoryPosition;
    }

    internal sealed class DeviceProviderGroupConverter
    {
        
        protected internal static readonly DeviceProviderGroupConverter categoryPosition;
    }

    /// <summary>
    /// This class holds two static fields of its own type. They are separate storage slots, both
    /// null, so categoryPosition == parentQuery is true here only because both are null.
    /// </summary>
    internal sealed class DeviceQueueControlSet
    {
        
        internal static readonly DeviceQueueControlSet categoryPosition;
        
        /// <summary>
        /// parentQuery is protected internal while categoryPosition is internal. In a sealed class
        /// the same code can reach both, so the different modifiers do not change who can read
        /// either one.
        /// </summary>
        protected internal static readonly DeviceQueueControlSet parentQuery;
    }

    internal sealed class DeviceQueueGroupConverter
    {
        
        protected internal static readonly DeviceQueueGroupConverter categoryPosition;
    }

    internal sealed class DeviceResolverControlSet
    {
        
        /// <summary>
        /// A HashSet accepts null. So new HashSet&lt;DeviceResolverControlSet&gt; {
        /// categoryPosition, categoryPosition } holds a single null element and has a Count of 1.
        /// </summary>
        internal static readonly DeviceResolverControlSet categoryPosition;
    }

    internal sealed class DeviceResolverGroupConverter
    {
        
        internal static readonly DeviceResolverGroupConverter categoryPosition;
    }

    internal sealed class DeviceScopeControlSet
    {
        
        protected internal static readonly DeviceScopeControlSet categoryPosition;
    }

    internal sealed class DeviceSerializerControlSet
    {
        
        /// <summary>
        /// EqualityComparer&lt;DeviceSerializerControlSet&gt;.Default falls back to object.Equals
        /// because the class implements no IEquatable. Its result for this field, null against
        /// null, is true.
        /// </summary>
        internal static readonly DeviceSerializerControlSet categoryPosition;
    }

    internal sealed class DeviceSerializerGroupConverter
    {
        
        internal static readonly DeviceSerializerGroupConverter categoryPosition;
    }

    internal sealed class DeviceServiceControlSet
    {
        
        protected internal static readonly DeviceServiceControlSet categoryPosition;
    }

    internal sealed class DeviceServiceGroupConverter
    {
        
        protected internal static readonly DeviceServiceGroupConverter categoryPosition;
    }

    internal sealed class DeviceSetControlSet
    {
        
        /// <summary>
        /// Reflection reports this field's modifiers directly. The FieldInfo for categoryPosition
        /// has IsStatic and IsInitOnly both true, the latter because of readonly.
        /// </summary>
        internal static readonly DeviceSetControlSet categoryPosition;
    }

    internal sealed class DeviceSettingsControlSet
    {
        
        internal static readonly DeviceSettingsControlSet categoryPosition;
    }

    internal sealed class DeviceSettingsGroupConverter
    {
        
        internal static readonly DeviceSettingsGroupConverter categoryPosition;
    }

    internal sealed class DeviceSiteControlSet
    {
        
        internal static readonly DeviceSiteControlSet categoryPosition;
    }

    internal sealed class DeviceSiteGroupConverter
    {
        
        internal static readonly DeviceSiteGroupConverter categoryPosition;
    }

    internal sealed class DeviceStackControlSet
    {
        
        /// <summary>
        /// Both categoryPosition is null and categoryPosition == null are true here. The class
        /// declares no == operator, so the two forms cannot disagree.
        /// </summary>
        internal static readonly DeviceStackControlSet categoryPosition;
    }

    internal sealed class DeviceStackGroupConverter
    {
        
        internal static readonly DeviceStackGroupConverter categoryPosition;
    }

    internal sealed class DeviceStreamControlSet
    {
        
        internal static readonly DeviceStreamControlSet categoryPosition;
    }

    internal sealed class DeviceStreamGroupConverter
    {
        
        protected internal static readonly DeviceStreamGroupConverter categoryPosition;
    }

    internal sealed class DeviceTableControlSet
    {
        
        protected internal static readonly DeviceTableControlSet categoryPosition;
    }

    internal sealed class DeviceTableGroupConverter
    {
        
        protected internal static readonly DeviceTableGroupConverter categoryPosition;
    }

    internal sealed class DeviceTokenControlSet
    {
        
        protected internal static readonly DeviceTokenControlSet categoryPosition;
    }

    internal sealed class DeviceTokenGroupConverter
    {
        
        internal static readonly DeviceTokenGroupConverter categoryPosition;
    }

    internal sealed class DeviceTreeControlSet
    {
        
        protected internal static readonly DeviceTreeControlSet categoryPosition;
    }

    internal sealed class DeviceTreeGroupConverter
    {
        
        protected internal static readonly DeviceTreeGroupConverter categoryPosition;
    }

    internal sealed class DeviceTypeControlSet
    {
        
        /// <summary>
        /// Other classes in the DRDModeler namespace can read this field as
        /// DeviceTypeControlSet.categoryPosition without a using directive, since they share the
        /// namespace.
        /// </summary>
        internal static readonly DeviceTypeControlSet categoryPosition;
    }

    internal sealed class DialogAttributeControlSet
    {
        
        internal static readonly DialogAttributeControlSet categoryPosition;
    }

    internal sealed class DialogAttributeGroupConverter
    {
        
        protected internal static readonly DialogAttributeGroupConverter categoryPosition;
    }

    internal sealed class DialogCollectionControlSet
    {
        
        protected internal static readonly DialogCollectionControlSet categoryPosition;
    }

    internal sealed class DialogContextControlSet
    {
        
        internal static readonly DialogContextControlSet categoryPosition;
    }

    /// <summary>
    /// DialogControlSet and DialogGroupConverter share no base type or interface, so neither can be
    /// assigned to a variable of the other's type. Their only common type is object.
    /// </summary>
    internal sealed class DialogControlSet
    {
        
        internal static readonly DialogControlSet categoryPosition;
    }

    internal sealed class DialogConverterControlSet
    {
        
        internal static readonly DialogConverterControlSet categoryPosition;
    }

    internal sealed class DialogConverterGroupConverter
    {
        
        internal static readonly DialogConverterGroupConverter categoryPosition;
    }

    internal sealed class DialogDesignerControlSet
    {
        
        internal static readonly DialogDesignerControlSet categoryPosition;
    }

    internal sealed class DialogDictionaryControlSet
    {
        
        protected internal static readonly DialogDictionaryControlSet categoryPosition;
    }

    internal sealed class DialogEditorControlSet
    {
        
        internal static readonly DialogEditorControlSet categoryPosition;
    }

    internal sealed class DialogEditorGroupConverter
    {
        
        protected internal static readonly DialogEditorGroupConverter categoryPosition;
    }

    internal sealed class DialogEventArgsControlSet
    {
        
        internal static readonly DialogEventArgsControlSet categoryPosition;
    }

    internal sealed class DialogFactoryControlSet
    {
        
        protected internal static readonly DialogFactoryControlSet categoryPosition;
        
        /// <summary>
        /// Both fields of DialogFactoryControlSet are static, so they are read through the type, as
        /// in DialogFactoryControlSet.parentQuery. Writing instance.parentQuery instead is a
        /// compile error (CS0176).
        /// </summary>
        internal static readonly DialogFactoryControlSet parentQuery;
    }

    internal sealed class DialogFactoryGroupConverter
    {
        
        protected internal static readonly DialogFactoryGroupConverter categoryPosition;
    }

    internal sealed class DialogGroupConverter
    {
        
        protected internal static readonly DialogGroupConverter categoryPosition;
    }

    internal sealed class DialogHelperControlSet
    {
        
        protected internal static readonly DialogHelperControlSet categoryPosition;
    }

    internal sealed class DialogHelperGroupConverter
    {
        
        internal static readonly DialogHelperGroupConverter categoryPosition;
    }

    internal sealed class DialogInfoControlSet
    {
        
        protected internal static readonly DialogInfoControlSet categoryPosition;
    }

    internal sealed class DialogInvokerControlSet
    {
        
        internal static readonly DialogInvokerControlSet categoryPosition;
    }

    internal sealed class DialogInvokerGroupConverter
    {
        
        internal static readonly DialogInvokerGroupConverter categoryPosition;
    }

    internal sealed class DialogLayoutControlSet
    {
        
        internal static readonly DialogLayoutControlSet categoryPosition;
    }

    internal sealed class DialogListControlSet
    {
        
        /// <summary>
        /// A method parameter of type DialogListControlSet accepts this field's null value at the
        /// call site. Any member access on it inside the callee then throws NullReferenceException.
        /// </summary>
        protected internal static readonly DialogListControlSet categoryPosition;
    }

    internal sealed class DialogListGroupConverter
    {
        
        internal static readonly DialogListGroupConverter categoryPosition;
    }

    internal sealed class DialogLoaderControlSet
    {
        
        protected internal static readonly DialogLoaderControlSet categoryPosition;
    }

    internal sealed class DialogManagerControlSet
    {
        
        protected internal static readonly DialogManagerControlSet categoryPosition;
    }

    internal sealed class DialogOptionsControlSet
    {
        
        protected internal static readonly DialogOptionsControlSet categoryPosition;
    }

    internal sealed class DialogOptionsGroupConverter
    {
        
        internal static readonly DialogOptionsGroupConverter categoryPosition;
    }

    internal sealed class DialogProviderControlSet
    {
        
        internal static readonly DialogProviderControlSet categoryPosition;
    }

    internal sealed class DialogQueueControlSet
    {
        
        internal static readonly DialogQueueControlSet categoryPosition;
    }

    internal sealed class DialogQueueGroupConverter
    {
        
        protected internal static readonly DialogQueueGroupConverter categoryPosition;
    }

    internal sealed class DialogResolverControlSet
    {
        
        protected internal static readonly DialogResolverControlSet categoryPosition;
    }

    internal sealed class DialogScopeControlSet
    {
        
        protected internal static readonly DialogScopeControlSet categoryPosition;
    }

    internal sealed class DialogScopeGroupConverter
    {
        
        protected internal static readonly DialogScopeGroupConverter categoryPosition;
    }

    internal sealed class DialogSerializerControlSet
    {
        
        protected internal static readonly DialogSerializerControlSet categoryPosition;
    }

    internal sealed class DialogServiceControlSet
    {
        
        protected internal static readonly DialogServiceControlSet categoryPosition;
    }

    internal sealed class DialogSetControlSet
    {
        
        protected internal static readonly DialogSetControlSet categoryPosition;
    }

    internal sealed class DialogSetGroupConverter
    {
        
        internal static readonly DialogSetGroupConverter categoryPosition;
    }

    internal sealed class DialogSettingsControlSet
    {
        
        protected internal static readonly DialogSettingsControlSet categoryPosition;
    }

    internal sealed class DialogSiteControlSet
    {
        
        internal static readonly DialogSiteControlSet categoryPosition;
    }

    internal sealed class DialogSiteGroupConverter
    {
        
        protected internal static readonly DialogSiteGroupConverter categoryPosition;
    }

    internal sealed class DialogStackControlSet
    {
        
        protected internal static readonly DialogStackControlSet categoryPosition;
        
        /// <summary>
        /// A conditional access such as DialogStackControlSet.parentQuery?.GetHashCode() yields a
        /// null int? rather than throwing, because its receiver is null.
        /// </summary>
        internal static readonly DialogStackControlSet parentQuery;
    }

    internal sealed class DialogStreamControlSet
    {
        
        internal static readonly DialogStreamControlSet categoryPosition;
    }

    internal sealed class DialogStreamGroupConverter
    {
        
        protected internal static readonly DialogStreamGroupConverter categoryPosition;
    }

    internal sealed class DialogTableControlSet
    {
        
        internal static readonly DialogTableControlSet categoryPosition;
    }

    internal sealed class DialogTableGroupConverter
    {
        
        protected internal static readonly DialogTableGroupConverter categoryPosition;
    }

    internal sealed class DialogTokenControlSet
    {
        
        internal static readonly DialogTokenControlSet categoryPosition;
    }

    internal sealed class DialogTokenGroupConverter
    {
        
        protected internal static readonly DialogTokenGroupConverter categoryPosition;
    }

    internal sealed class DialogTreeControlSet
    {
        
        protected internal static readonly DialogTreeControlSet categoryPosition;
        
        /// <summary>
        /// The order in which the two fields are declared does not affect their values. With no
        /// initializers there is nothing to run in textual order, and both stay null whichever is
        /// read first.
        /// </summary>
        internal static readonly DialogTreeControlSet parentQuery;
    }

    internal sealed class DialogTreeGroupConverter
    {
        
        protected internal static readonly DialogTreeGroupConverter categoryPosition;
    }

    internal sealed class DialogTypeControlSet
    {
        
        protected internal static readonly DialogTypeControlSet categoryPosition;
    }

    internal sealed class DirectoryAttributeControlSet
    {
        
        protected internal static readonly DirectoryAttributeControlSet categoryPosition;
    }

    internal sealed class DirectoryAttributeGroupConverter
    {
        
        protected internal static readonly DirectoryAttributeGroupConverter categoryPosition;
    }

    internal sealed class DirectoryCollectionControlSet
    {
        
        protected internal static readonly DirectoryCollectionControlSet categoryPosition;
    }

    internal sealed class DirectoryCollectionGroupConverter
    {
        
        protected internal static readonly DirectoryCollectionGroupConverter categoryPosition;
    }

    internal sealed class DirectoryContextControlSet
    {
        
        protected internal static readonly DirectoryContextControlSet categoryPosition;
    }

    /// <summary>
    /// GetHashCode on an instance comes from object. It stays the same for that object while it
    /// lives, but reflects only identity, since the object has no contents.
    /// </summary>
    internal sealed class DirectoryControlSet
    {
        
        internal static readonly DirectoryControlSet categoryPosition;
    }

    internal sealed class DirectoryConverterControlSet
    {
        
        internal static readonly DirectoryConverterControlSet categoryPosition;
    }

    internal sealed class DirectoryDesignerControlSet
    {
        
        protected internal static readonly DirectoryDesignerControlSet categoryPosition;
    }

    internal sealed class DirectoryDesignerGroupConverter
    {
        
        internal static readonly DirectoryDesignerGroupConverter categoryPosition;
    }

    internal sealed class DirectoryDictionaryControlSet
    {
        
        protected internal static readonly DirectoryDictionaryControlSet categoryPosition;
    }

    internal sealed class DirectoryDictionaryGroupConverter
    {
        
        protected internal static readonly DirectoryDictionaryGroupConverter categoryPosition;
    }

    internal sealed class DirectoryEditorControlSet
    {
        
        internal static readonly DirectoryEditorControlSet categoryPosition;
        
        /// <summary>
        /// The modifiers here are the reverse of those in DialogTreeControlSet: categoryPosition is
        /// internal and parentQuery protected internal. Either way, both are reachable only within
        /// the assembly.
        /// </summary>
        protected internal static readonly DirectoryEditorControlSet parentQuery;
    }

    internal sealed class DirectoryEditorGroupConverter
    {
        
        protected internal static readonly DirectoryEditorGroupConverter categoryPosition;
    }

    internal sealed class DirectoryEventArgsControlSet
    {
        
        internal static readonly DirectoryEventArgsControlSet categoryPosition;
    }

    internal sealed class DirectoryFactoryControlSet
    {
        
        internal static readonly DirectoryFactoryControlSet categoryPosition;
    }

    /// <summary>
    /// With nothing overridden, calls such as ToString() or Equals() on an instance of
    /// DirectoryGroupConverter go straight to object's implementations.
    /// </summary>
    internal sealed class DirectoryGroupConverter
    {
        
        protected internal static readonly DirectoryGroupConverter categoryPosition;
    }

    internal sealed class DirectoryHelperControlSet
    {
        
        protected internal static readonly DirectoryHelperControlSet categoryPosition;
    }

    internal sealed class DirectoryHelperGroupConverter
    {
        
        internal static readonly DirectoryHelperGroupConverter categoryPosition;
    }

    internal sealed class DirectoryInfoControlSet
    {
        
        protected internal static readonly DirectoryInfoControlSet categoryPosition;
    }

    internal sealed class DirectoryInvokerControlSet
    {
        
        internal static readonly DirectoryInvokerControlSet categoryPosition;
    }

    internal sealed class DirectoryLayoutControlSet
    {
        
        protected internal static readonly DirectoryLayoutControlSet categoryPosition;
    }

    internal sealed class DirectoryListControlSet
    {
        
        internal static readonly DirectoryListControlSet categoryPosition;
    }

    internal sealed class DirectoryListGroupConverter
    {
        
        protected internal static readonly DirectoryListGroupConverter categoryPosition;
    }

    internal sealed class DirectoryLoaderControlSet
    {
        
        internal static readonly DirectoryLoaderControlSet categoryPosition;
    }

    internal sealed class DirectoryManagerControlSet
    {
        
        protected internal static readonly DirectoryManagerControlSet categoryPosition;
    }

    internal sealed class DirectoryOptionsControlSet
    {
        
        protected internal static readonly DirectoryOptionsControlSet categoryPosition;
    }

    internal sealed class DirectoryProviderControlSet
    {
        
        internal static readonly DirectoryProviderControlSet categoryPosition;
    }

    internal sealed class DirectoryProviderGroupConverter
    {
        
        protected internal static readonly DirectoryProviderGroupConverter categoryPosition;
    }

    internal sealed class DirectoryQueueControlSet
    {
        
        internal static readonly DirectoryQueueControlSet categoryPosition;
    }

    internal sealed class DirectoryResolverControlSet
    {
        
        internal static readonly DirectoryResolverControlSet categoryPosition;
    }

    internal sealed class DirectoryResolverGroupConverter
    {
        
        protected internal static readonly DirectoryResolverGroupConverter categoryPosition;
    }

    internal sealed class DirectoryScopeControlSet
    {
        
        protected internal static readonly DirectoryScopeControlSet categoryPosition;
    }

    internal sealed class DirectoryScopeGroupConverter
    {
        
        internal static readonly DirectoryScopeGroupConverter categoryPosition;
    }

    internal sealed class DirectorySerializerControlSet
    {
        
        internal static readonly DirectorySerializerControlSet categoryPosition;
    }

    internal sealed class DirectorySerializerGroupConverter
    {
        
        protected internal static readonly DirectorySerializerGroupConverter categoryPosition;
    }

    internal sealed class DirectoryServiceControlSet
    {
        
        /// <summary>
        /// A declaration such as ref readonly var r = ref
        /// DirectoryServiceControlSet.categoryPosition; compiles, because a readonly reference
        /// forbids writes. Reading r gives null.
        /// </summary>
        internal static readonly DirectoryServiceControlSet categoryPosition;
    }

    internal sealed class DirectoryServiceGroupConverter
    {
        
        internal static readonly DirectoryServiceGroupConverter categoryPosition;
    }

    internal sealed class DirectorySetControlSet
    {
        
        protected internal static readonly DirectorySetControlSet categoryPosition;
    }

    internal sealed class DirectorySettingsControlSet
    {
        
        internal static readonly DirectorySettingsControlSet categoryPosition;
    }

    internal sealed class DirectorySettingsGroupConverter
    {
        
        internal static readonly DirectorySettingsGroupConverter categoryPosition;
    }

    internal sealed class DirectorySiteControlSet
    {
        
        protected internal static readonly DirectorySiteControlSet categoryPosition;
    }

    internal sealed class DirectoryStackControlSet
    {
        
        protected internal static readonly DirectoryStackControlSet categoryPosition;
    }

    internal sealed class DirectoryStreamControlSet
    {
        
        protected internal static readonly DirectoryStreamControlSet categoryPosition;
        
        /// <summary>
        /// An array built as new[] { categoryPosition, parentQuery } holds two null entries.
        /// Calling OfType&lt;DirectoryStreamControlSet&gt;() on that array yields none, because
        /// OfType skips nulls.
        /// </summary>
        internal static readonly DirectoryStreamControlSet parentQuery;
    }

    internal sealed class DirectoryStreamGroupConverter
    {
        
        protected internal static readonly DirectoryStreamGroupConverter categoryPosition;
    }

    internal sealed class DirectoryTableControlSet
    {
        
        protected internal static readonly DirectoryTableControlSet categoryPosition;
    }

    internal sealed class DirectoryTableGroupConverter
    {
        
        internal static readonly DirectoryTableGroupConverter categoryPosition;
    }

    internal sealed class DirectoryTokenControlSet
    {
        
        internal static readonly DirectoryTokenControlSet categoryPosition;
    }

    internal sealed class DirectoryTokenGroupConverter
    {
        
        protected internal static readonly DirectoryTokenGroupConverter categoryPosition;
    }

    internal sealed class DirectoryTreeControlSet
    {
        
        protected internal static readonly DirectoryTreeControlSet categoryPosition;
    }

    internal sealed class DirectoryTreeGroupConverter
    {
        
        protected internal static readonly DirectoryTreeGroupConverter categoryPosition;
    }

    internal sealed class DirectoryTypeControlSet
    {
        
        protected internal static readonly DirectoryTypeControlSet categoryPosition;
    }

    internal sealed class DirectoryTypeGroupConverter
    {
        
        protected internal static readonly DirectoryTypeGroupConverter categoryPosition;
    }

    /// <summary>
    /// Like every class before it, DiskAttributeControlSet has no base type beyond object, no
    /// interfaces and no instance members. Changing one of these classes therefore affects no
    /// other.
    /// </summary>
    internal sealed class DiskAttributeControlSet
    {
        
        internal static readonly DiskAttributeControlSet categoryPosition;
    }

    internal sealed class DiskCollectionControlSet
    {
        
        protected internal static readonly DiskCollectionControlSet categoryPosition;
    }

    internal sealed class DiskContextControlSet
    {
        
        internal static readonly DiskContextControlSet categoryPosition;
    }

    internal sealed class DiskControlSet
    {
        
        /// <summary>
        /// The readonly field cannot be pointed at an instance after type load. DiskControlSet
        /// objects made with new are therefore not reachable through it; each lives only as long as
        /// some other reference holds it.
        /// </summary>
        protected internal static readonly DiskControlSet categoryPosition;
    }

    internal sealed class DiskConverterControlSet
    {
        
        protected internal static readonly DiskConverterControlSet categoryPosition;
    }

    internal sealed class DiskConverterGroupConverter
    {
        
        internal static readonly DiskConverterGroupConverter categoryPosition;
    }

    internal sealed class DiskDesignerControlSet
    {
        
        internal static readonly DiskDesignerControlSet categoryPosition;
    }

    internal sealed class DiskDesignerGroupConverter
    {
        
        protected internal static readonly DiskDesignerGroupConverter categoryPosition;
    }

    internal sealed class DiskDictionaryControlSet
    {
        
        protected internal static readonly DiskDictionaryControlSet categoryPosition;
    }

    internal sealed class DiskEditorControlSet
    {
        
        internal static readonly DiskEditorControlSet categoryPosition;
    }

    internal sealed class DiskEventArgsControlSet
    {
        
        protected internal static readonly DiskEventArgsControlSet categoryPosition;
    }

    internal sealed class DiskEventArgsGroupConverter
    {
        
        internal static readonly DiskEventArgsGroupConverter categoryPosition;
    }

    internal sealed class DiskFactoryControlSet
    {
        
        protected internal static readonly DiskFactoryControlSet categoryPosition;
    }

    internal sealed class DiskGroupConverter
    {
        
        protected internal static readonly DiskGroupConverter categoryPosition;
    }

    internal sealed class DiskHelperControlSet
    {
        
        protected internal static readonly DiskHelperControlSet categoryPosition;
    }

    internal sealed class DiskInfoControlSet
    {
        
        internal static readonly DiskInfoControlSet categoryPosition;
    }

    internal sealed class DiskInvokerControlSet
    {
        
        protected internal static readonly DiskInvokerControlSet categoryPosition;
    }

    internal sealed class DiskInvokerGroupConverter
    {
        
        protected internal static readonly DiskInvokerGroupConverter categoryPosition;
    }

    internal sealed class DiskLayoutControlSet
    {
        
        protected internal static readonly DiskLayoutControlSet categoryPosition;
    }

    internal sealed class DiskLayoutGroupConverter
    {
        
        internal static readonly DiskLayoutGroupConverter categoryPosition;
    }

    internal sealed class DiskListControlSet
    {
        
        internal static readonly DiskListControlSet categoryPosition;
    }

    internal sealed class DiskListGroupConverter
    {
        
        protected internal static readonly DiskListGroupConverter categoryPosition;
    }

    internal sealed class DiskLoaderControlSet
    {
        
        protected internal static readonly DiskLoaderControlSet categoryPosition;
    }

    internal sealed class DiskLoaderGroupConverter
    {
        
        protected internal static readonly DiskLoaderGroupConverter categoryPosition;
    }

    internal sealed class DiskManagerControlSet
    {
        
        protected internal static readonly DiskManagerControlSet categoryPosition;
    }

    internal sealed class DiskOptionsControlSet
    {
        
        protected internal static readonly DiskOptionsControlSet categoryPosition;
        
        /// <summary>
        /// default(DiskOptionsControlSet) == parentQuery is true, because the default for a class
        /// type is null, which is what the field holds.
        /// </summary>
        internal static readonly DiskOptionsControlSet parentQuery;
    }

    internal sealed class DiskProviderControlSet
    {
        
        internal static readonly DiskProviderControlSet categoryPosition;
    }

    internal sealed class DiskQueueControlSet
    {
        
        protected internal static readonly DiskQueueControlSet categoryPosition;
    }

    internal sealed class DiskResolverControlSet
    {
        
        protected internal static readonly DiskResolverControlSet categoryPosition;
    }

    internal sealed class DiskResolverGroupConverter
    {
        
        internal static readonly DiskResolverGroupConverter categoryPosition;
    }

    internal sealed class DiskScopeControlSet
    {
        
        /// <summary>
        /// This field cannot serve as a default parameter value, because it is not a compile-time
        /// constant (CS1736). A parameter of this type can only default to null.
        /// </summary>
        internal static readonly DiskScopeControlSet categoryPosition;
    }

    internal sealed class DiskSerializerControlSet
    {
        
        protected internal static readonly DiskSerializerControlSet categoryPosition;
    }

    internal sealed class DiskServiceControlSet
    {
        
        protected internal static readonly DiskServiceControlSet categoryPosition;
    }

    internal sealed class DiskServiceGroupConverter
    {
        
        protected internal static readonly DiskServiceGroupConverter categoryPosition;
    }

    internal sealed class DiskSetControlSet
    {
        
        internal static readonly DiskSetControlSet categoryPosition;
    }

    internal sealed class DiskSettingsControlSet
    {
        
        protected internal static readonly DiskSettingsControlSet categoryPosition;
    }

    internal sealed class DiskSettingsGroupConverter
    {
        
        protected internal static readonly DiskSettingsGroupConverter categoryPosition;
    }

    internal sealed class DiskSiteControlSet
    {
        
        protected internal static readonly DiskSiteControlSet categoryPosition;
    }

    internal sealed class DiskStackControlSet
    {
        
        protected internal static readonly DiskStackControlSet categoryPosition;
    }

    internal sealed class DiskStackGroupConverter
    {
        
        internal static readonly DiskStackGroupConverter categoryPosition;
    }

    internal sealed class DiskStreamControlSet
    {
        
        protected internal static readonly DiskStreamControlSet categoryPosition;
    }

    internal sealed class DiskStreamGroupConverter
    {
        
        protected internal static readonly DiskStreamGroupConverter categoryPosition;
    }

    internal sealed class DiskTableControlSet
    {
        
        protected internal static readonly DiskTableControlSet categoryPosition;
    }

    internal sealed class DiskTokenControlSet
    {
        
        protected internal static readonly DiskTokenControlSet categoryPosition;
    }

    internal sealed class DiskTreeControlSet
    {
        
        protected internal static readonly DiskTreeControlSet categoryPosition;
    }

    internal sealed class DiskTypeControlSet
    {
        
        protected internal static readonly DiskTypeControlSet categoryPosition;
    }

    internal sealed class DiskTypeGroupConverter
    {
        
        protected internal static readonly DiskTypeGroupConverter categoryPosition;
    }

    /// <summary>
    /// Despite "Attribute" in its name, the class derives from object, not System.Attribute, so it
    /// cannot be applied in square-bracket attribute syntax.
    /// </summary>
    internal sealed class DockingPaneAttributeControlSet
    {
        
        internal static readonly DockingPaneAttributeControlSet categoryPosition;
    }

    internal sealed class DockingPaneAttributeGroupConverter
    {
        
        protected internal static readonly DockingPaneAttributeGroupConverter categoryPosition;
    }

    internal sealed class DockingPaneCollectionControlSet
    {
        
        internal static readonly DockingPaneCollectionControlSet categoryPosition;
    }

    internal sealed class DockingPaneCollectionGroupConverter
    {
        
        internal static readonly DockingPaneCollectionGroupConverter categoryPosition;
    }

    internal sealed class DockingPaneConverterControlSet
    {
        
        internal static readonly DockingPaneConverterControlSet categoryPosition;
    }

    internal sealed class DockingPaneConverterGroupConverter
    {
        
        protected internal static readonly DockingPaneConverterGroupConverter categoryPosition;
    }

    internal sealed class DockingPaneContextControlSet
    {
        
        protected internal static readonly DockingPaneContextControlSet categoryPosition;
    }

    internal sealed class DockingPaneControlSet
    {
        
        protected internal static readonly DockingPaneControlSet categoryPosition;
        
        /// <summary>
        /// A switch on this field, such as switch (DockingPaneControlSet.parentQuery) { case null:
        /// ... }, takes the null case, because the class gives the field no other value.
        /// </summary>
        internal static readonly DockingPaneControlSet parentQuery;
    }

    internal sealed class DockingPaneDesignerControlSet
    {
        
        protected internal static readonly DockingPaneDesignerControlSet categoryPosition;
    }

    internal sealed class DockingPaneDictionaryControlSet
    {
        
        internal static readonly DockingPaneDictionaryControlSet categoryPosition;
    }

    internal sealed class DockingPaneDictionaryGroupConverter
    {
        
        internal static readonly DockingPaneDictionaryGroupConverter categoryPosition;
    }

    internal sealed class DockingPaneEditorControlSet
    {
        
        protected internal static readonly DockingPaneEditorControlSet categoryPosition;
    }

    /// <summary>
    /// This class is not a System.EventArgs subtype, so an instance cannot be passed where an
    /// EventHandler delegate expects EventArgs.
    /// </summary>
    internal sealed class DockingPaneEventArgsControlSet
    {
        
        internal static readonly DockingPaneEventArgsControlSet categoryPosition;
    }

    internal sealed class DockingPaneEventArgsGroupConverter
    {
        
        protected internal static readonly DockingPaneEventArgsGroupConverter categoryPosition;
    }

    internal sealed class DockingPaneFactoryControlSet
    {
        
        protected internal static readonly DockingPaneFactoryControlSet categoryPosition;
    }

    internal sealed class DockingPaneHelperControlSet
    {
        
        protected internal static readonly DockingPaneHelperControlSet categoryPosition;
    }

    internal sealed class DockingPaneInfoControlSet
    {
        
        internal static readonly DockingPaneInfoControlSet categoryPosition;
    }

    internal sealed class DockingPaneInfoGroupConverter
    {
        
        protected internal static readonly DockingPaneInfoGroupConverter categoryPosition;
    }

    internal sealed class DockingPaneInvokerControlSet
    {
        
        protected internal static readonly DockingPaneInvokerControlSet categoryPosition;
    }

    internal sealed class DockingPaneInvokerGroupConverter
    {
        
        protected internal static readonly DockingPaneInvokerGroupConverter categoryPosition;
    }

    internal sealed class DockingPaneLayoutControlSet
    {
        
        protected internal static readonly DockingPaneLayoutControlSet categoryPosition;
    }

    internal sealed class DockingPaneLayoutGroupConverter
    {
        
        internal static readonly DockingPaneLayoutGroupConverter categoryPosition;
    }

    internal sealed class DockingPaneListControlSet
    {
        
        internal static readonly DockingPaneListControlSet categoryPosition;
        
        /// <summary>
        /// Calling GetType() on this field's value throws NullReferenceException. Code that needs
        /// the System.Type gets it from typeof(DockingPaneListControlSet) instead.
        /// </summary>
        protected internal static readonly DockingPaneListControlSet parentQuery;
    }

    internal sealed class DockingPaneLoaderControlSet
    {
        
        protected internal static readonly DockingPaneLoaderControlSet categoryPosition;
    }

    internal sealed class DockingPaneLoaderGroupConverter
    {
        
        internal static readonly DockingPaneLoaderGroupConverter categoryPosition;
    }

    internal sealed class DockingPaneManagerControlSet
    {
        
        protected internal static readonly DockingPaneManagerControlSet categoryPosition;
    }

    internal sealed class DockingPaneOptionsControlSet
    {
        
        protected internal static readonly DockingPaneOptionsControlSet categoryPosition;
    }

    internal sealed class DockingPaneProviderControlSet
    {
        
        protected internal static readonly DockingPaneProviderControlSet categoryPosition;
    }

    internal sealed class DockingPaneProviderGroupConverter
    {
        
        protected internal static readonly DockingPaneProviderGroupConverter categoryPosition;
    }

    internal sealed class DockingPaneQueueControlSet
    {
        
        /// <summary>
        /// The implicit public constructor lets DockingPaneQueueControlSet satisfy a where T :
        /// new() constraint. Generic code can therefore create instances even though this field
        /// never supplies one.
        /// </summary>
        protected internal static readonly DockingPaneQueueControlSet categoryPosition;
    }

    internal sealed class DockingPaneQueueGroupConverter
    {
        
        internal static readonly DockingPaneQueueGroupConverter categoryPosition;
    }

    internal sealed class DockingPaneResolverControlSet
    {
        
        protected internal static readonly DockingPaneResolverControlSet categoryPosition;
    }

    internal sealed class DockingPaneScopeControlSet
    {
        
        internal static readonly DockingPaneScopeControlSet categoryPosition;
    }

    internal sealed class DockingPaneSerializerControlSet
    {
        
        protected internal static readonly DockingPaneSerializerControlSet categoryPosition;
    }

    internal sealed class DockingPaneServiceControlSet
    {
        
        internal static readonly DockingPaneServiceControlSet categoryPosition;
    }

    internal sealed class DockingPaneServiceGroupConverter
    {
        
        internal static readonly DockingPaneServiceGroupConverter categoryPosition;
    }

    internal sealed class DockingPaneSetControlSet
    {
        
        /// <summary>
        /// With using static DRDModeler.DockingPaneSetControlSet; the field can be read as plain
        /// categoryPosition. Importing two of these classes that way makes the bare name ambiguous,
        /// since each declares a field called categoryPosition.
        /// </summary>
        internal static readonly DockingPaneSetControlSet categoryPosition;
    }

    internal sealed class DockingPaneSettingsControlSet
    {
        
        protected internal static readonly DockingPaneSettingsControlSet categoryPosition;
    }

    internal sealed class DockingPaneSettingsGroupConverter
    {
        
        protected internal static readonly DockingPaneSettingsGroupConverter categoryPosition;
    }

    internal sealed class DockingPaneSiteControlSet
    {
        
        protected internal static readonly DockingPaneSiteControlSet categoryPosition;
    }

    internal sealed class DockingPaneStackControlSet
    {
        
        protected internal static readonly DockingPaneStackControlSet categoryPosition;
    }

    internal sealed class DockingPaneStackGroupConverter
    {
        
        protected internal static readonly DockingPaneStackGroupConverter categoryPosition;
    }

    internal sealed class DockingPaneStreamControlSet
    {
        
        protected internal static readonly DockingPaneStreamControlSet categoryPosition;
    }

    internal sealed class DockingPaneTableControlSet
    {
        
        protected internal static readonly DockingPaneTableControlSet categoryPosition;
    }

    internal sealed class DockingPaneTableGroupConverter
    {
        
        protected internal static readonly DockingPaneTableGroupConverter categoryPosition;
    }

    internal sealed class DockingPaneTokenControlSet
    {
        
        /// <summary>
        /// object.ReferenceEquals between this field and another class's categoryPosition returns
        /// true, because both are null. Writing == between the two typed fields does not compile,
        /// since neither class converts to the other.
        /// </summary>
        internal static readonly DockingPaneTokenControlSet categoryPosition;
    }
}
#pragma warning restore CS0436 // Type conflicts with imported type
