namespace DRDModeler
{
    #region Class AspectTokenControlSet

    internal sealed partial class AspectTokenControlSet
    {
        #region Constants

        /// <summary>
        /// A static readonly field runs its initializer once, while the class is being initialized,
        /// so every reader of AspectTokenControlSet.categoryPosition gets the same object for as
        /// long as the class stays loaded. readonly only means the reference cannot be reassigned
        /// outside this initializer or a static constructor. The region is called Constants, but a
        /// const field cannot hold a newly constructed class instance, which is why a static
        /// readonly field is used here.
        /// </summary>
        protected internal static readonly AspectTokenControlSet categoryPosition = new AspectTokenControlSet();

        #endregion
    }

    #endregion

    #region Class AspectTokenGroupConverter

    internal sealed partial class AspectTokenGroupConverter
    {
        #region Constants
#pragma warning disable CS0436

        protected internal static readonly AspectTokenGroupConverter categoryPosition = new AspectTokenGroupConverter();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AspectTreeControlSet

    internal sealed partial class AspectTreeControlSet
    {
        #region Constants
#pragma warning disable CS0436

        /// <summary>
        /// This field is plainly internal, so any code in the same assembly can read it as
        /// AspectTreeControlSet.categoryPosition. Its neighbours that say protected internal give
        /// the same reach in practice, because every class in this file is internal and sealed.
        /// </summary>
        internal static readonly AspectTreeControlSet categoryPosition = new AspectTreeControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AspectTreeGroupConverter

    internal sealed partial class AspectTreeGroupConverter
    {
        #region Constants
#pragma warning disable CS0436

        /// <summary>
        /// protected internal grants access to the assembly or to derived classes. A sealed class
        /// has no derived classes, so here it works exactly like internal. Switching between the
        /// two modifiers on these fields changes nothing about who can read them.
        /// </summary>
        protected internal static readonly AspectTreeGroupConverter categoryPosition = new AspectTreeGroupConverter();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AspectTypeControlSet

    internal sealed partial class AspectTypeControlSet
    {
        #region Constants
#pragma warning disable CS0436

        /// <summary>
        /// The runtime guarantees that a class's static initializer runs only once, even if several
        /// threads touch AspectTypeControlSet.categoryPosition for the first time at the same
        /// moment. All of those threads receive the one reference created here.
        /// </summary>
        internal static readonly AspectTypeControlSet categoryPosition = new AspectTypeControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AspectTypeGroupConverter

    internal sealed partial class AspectTypeGroupConverter
    {
        #region Constants

        /// <summary>
        /// AspectTypeGroupConverter declares no static constructor, so the C# compiler marks it
        /// beforefieldinit. The runtime may then run this initializer at any point before the
        /// field's first use, not exactly at it. Code should not rely on the constructor's side
        /// effects happening at a particular moment.
        /// </summary>
        protected internal static readonly AspectTypeGroupConverter categoryPosition = new AspectTypeGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssemblyAttributeControlSet

    internal sealed partial class AssemblyAttributeControlSet
    {
        #region Constants

        /// <summary>
        /// If the parameterless constructor throws while this initializer runs, the class's type
        /// initialization fails. Every later access to AssemblyAttributeControlSet, not just the
        /// first, then throws TypeInitializationException wrapping the original exception.
        /// </summary>
        protected internal static readonly AssemblyAttributeControlSet categoryPosition = new AssemblyAttributeControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblyCollectionControlSet

    internal sealed partial class AssemblyCollectionControlSet
    {
        #region Constants
#pragma warning disable CS0436

        /// <summary>
        /// The restore after this declaration names no warning numbers. It therefore returns every
        /// warning to its state at the start of compilation, not only CS0436. A warning disabled
        /// earlier in the file for a wider span would also be re-enabled at that point.
        /// </summary>
        internal static readonly AssemblyCollectionControlSet categoryPosition = new AssemblyCollectionControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblyContextControlSet

    internal sealed partial class AssemblyContextControlSet
    {
        #region Constants

        /// <summary>
        /// readonly protects the reference, not the object. Any state the AssemblyContextControlSet
        /// instance carries can still change through its members, and every holder of
        /// categoryPosition sees that change, because they all point at one object.
        /// </summary>
        protected internal static readonly AssemblyContextControlSet categoryPosition = new AssemblyContextControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblyContextGroupConverter

    internal sealed partial class AssemblyContextGroupConverter
    {
        #region Constants
#pragma warning disable CS0436

        /// <summary>
        /// Two reads of AssemblyContextGroupConverter.categoryPosition return the same reference,
        /// so object.ReferenceEquals on them is true. A comparison against this field therefore
        /// works as an identity test for this single instance.
        /// </summary>
        internal static readonly AssemblyContextGroupConverter categoryPosition = new AssemblyContextGroupConverter();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblyControlSet

    internal sealed partial class AssemblyControlSet
    {
        #region Constants

        /// <summary>
        /// The initializer calls new AssemblyControlSet() with no arguments. That call is made from
        /// inside the class, so even a private parameterless constructor is enough. Giving the
        /// class only constructors that require arguments would stop this line from compiling.
        /// </summary>
        protected internal static readonly AssemblyControlSet categoryPosition = new AssemblyControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblyConverterControlSet

    internal sealed partial class AssemblyConverterControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly AssemblyConverterControlSet categoryPosition = new AssemblyConverterControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblyConverterGroupConverter

    internal sealed partial class AssemblyConverterGroupConverter
    {
        #region Constants
#pragma warning disable CS0436

        /// <summary>
        /// AssemblyConverterGroupConverter is a different type from AssemblyConverterControlSet, so
        /// the two categoryPosition fields have different types and unrelated objects. Initializing
        /// one class does not initialize the other.
        /// </summary>
        internal static readonly AssemblyConverterGroupConverter categoryPosition = new AssemblyConverterGroupConverter();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblyDesignerControlSet

    internal sealed partial class AssemblyDesignerControlSet
    {
        #region Constants
#pragma warning disable CS0436

        /// <summary>
        /// Because the field is static, reading it needs no existing AssemblyDesignerControlSet.
        /// The first such read causes the one construction that this initializer performs.
        /// </summary>
        internal static readonly AssemblyDesignerControlSet categoryPosition = new AssemblyDesignerControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblyDesignerGroupConverter

    internal sealed partial class AssemblyDesignerGroupConverter
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly AssemblyDesignerGroupConverter categoryPosition = new AssemblyDesignerGroupConverter();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblyDictionaryControlSet

    internal sealed partial class AssemblyDictionaryControlSet
    {
        #region Constants

        protected internal static readonly AssemblyDictionaryControlSet categoryPosition = new AssemblyDictionaryControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblyEditorControlSet

    internal sealed partial class AssemblyEditorControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly AssemblyEditorControlSet categoryPosition = new AssemblyEditorControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblyEventArgsControlSet

    internal sealed partial class AssemblyEventArgsControlSet
    {
        #region Constants

        /// <summary>
        /// While the constructor run by this initializer is still executing, categoryPosition has
        /// not yet been assigned. Code inside AssemblyEventArgsControlSet's constructor that reads
        /// categoryPosition would see null rather than the instance being built.
        /// </summary>
        protected internal static readonly AssemblyEventArgsControlSet categoryPosition = new AssemblyEventArgsControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblyFactoryControlSet

    internal sealed partial class AssemblyFactoryControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly AssemblyFactoryControlSet categoryPosition = new AssemblyFactoryControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblyFactoryGroupConverter

    internal sealed partial class AssemblyFactoryGroupConverter
    {
        #region Constants

        /// <summary>
        /// Every class here names its field categoryPosition, so uses must be qualified with the
        /// class name. Importing two of these classes with using static would make an unqualified
        /// categoryPosition ambiguous, and the compiler would reject it.
        /// </summary>
        protected internal static readonly AssemblyFactoryGroupConverter categoryPosition = new AssemblyFactoryGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssemblyGroupConverter

    internal sealed partial class AssemblyGroupConverter
    {
        #region Constants
#pragma warning disable CS0436

        /// <summary>
        /// AssemblyGroupConverter is not generic, so exactly one categoryPosition field exists for
        /// it. The reference stays alive as long as the class is loaded, which keeps the object
        /// from being collected.
        /// </summary>
        internal static readonly AssemblyGroupConverter categoryPosition = new AssemblyGroupConverter();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblyHelperControlSet

    internal sealed partial class AssemblyHelperControlSet
    {
        #region Constants

        /// <summary>
        /// AssemblyHelperControlSet is the first class in the file with two static instances. This
        /// one is created first, because static field initializers run in the order they appear in
        /// the class text.
        /// </summary>
        protected internal static readonly AssemblyHelperControlSet categoryPosition = new AssemblyHelperControlSet();

        /// <summary>
        /// parentQuery is built by a second, separate call to the constructor, so it is a different
        /// object from categoryPosition even though both have the same type.
        /// object.ReferenceEquals(categoryPosition, parentQuery) is false. If the constructor read
        /// parentQuery while building categoryPosition, it would see null, because this line has
        /// not yet run.
        /// </summary>
        internal static readonly AssemblyHelperControlSet parentQuery = new AssemblyHelperControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblyInfoControlSet

    internal sealed partial class AssemblyInfoControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly AssemblyInfoControlSet categoryPosition = new AssemblyInfoControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblyInvokerControlSet

    internal sealed partial class AssemblyInvokerControlSet
    {
        #region Constants
#pragma warning disable CS0436

        /// <summary>
        /// #region and #endregion only group code for the editor and have no effect on what is
        /// compiled. Moving this field out of its Constants region changes nothing at run time.
        /// </summary>
        internal static readonly AssemblyInvokerControlSet categoryPosition = new AssemblyInvokerControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblyLayoutControlSet

    internal sealed partial class AssemblyLayoutControlSet
    {
        #region Constants

        protected internal static readonly AssemblyLayoutControlSet categoryPosition = new AssemblyLayoutControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblyLayoutGroupConverter

    internal sealed partial class AssemblyLayoutGroupConverter
    {
        #region Constants

        /// <summary>
        /// The GroupConverter classes follow the same rule as the ControlSet classes.
        /// AssemblyLayoutGroupConverter gets its own single instance, initialized independently of
        /// AssemblyLayoutControlSet.
        /// </summary>
        protected internal static readonly AssemblyLayoutGroupConverter categoryPosition = new AssemblyLayoutGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssemblyListControlSet

    internal sealed partial class AssemblyListControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly AssemblyListControlSet categoryPosition = new AssemblyListControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblyListGroupConverter

    internal sealed partial class AssemblyListGroupConverter
    {
        #region Constants

        /// <summary>
        /// Renaming categoryPosition here breaks every qualified reference to
        /// AssemblyListGroupConverter.categoryPosition. Because the field is effectively internal,
        /// those references can only be in this assembly.
        /// </summary>
        protected internal static readonly AssemblyListGroupConverter categoryPosition = new AssemblyListGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssemblyLoaderControlSet

    internal sealed partial class AssemblyLoaderControlSet
    {
        #region Constants

        protected internal static readonly AssemblyLoaderControlSet categoryPosition = new AssemblyLoaderControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblyManagerControlSet

    internal sealed partial class AssemblyManagerControlSet
    {
        #region Constants

        protected internal static readonly AssemblyManagerControlSet categoryPosition = new AssemblyManagerControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblyOptionsControlSet

    internal sealed partial class AssemblyOptionsControlSet
    {
        #region Constants

        protected internal static readonly AssemblyOptionsControlSet categoryPosition = new AssemblyOptionsControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblyProviderControlSet

    internal sealed partial class AssemblyProviderControlSet
    {
        #region Constants

        protected internal static readonly AssemblyProviderControlSet categoryPosition = new AssemblyProviderControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblyQueueControlSet

    internal sealed partial class AssemblyQueueControlSet
    {
        #region Constants
#pragma warning disable CS0436

        /// <summary>
        /// The same CS0436 suppression applies here as for the other bracketed fields. It affects
        /// only warnings raised on this declaration of AssemblyQueueControlSet.categoryPosition and
        /// not the class's other uses.
        /// </summary>
        internal static readonly AssemblyQueueControlSet categoryPosition = new AssemblyQueueControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblyQueueGroupConverter

    internal sealed partial class AssemblyQueueGroupConverter
    {
        #region Constants

        protected internal static readonly AssemblyQueueGroupConverter categoryPosition = new AssemblyQueueGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssemblyResolverControlSet

    internal sealed partial class AssemblyResolverControlSet
    {
        #region Constants

        protected internal static readonly AssemblyResolverControlSet categoryPosition = new AssemblyResolverControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblyScopeControlSet

    internal sealed partial class AssemblyScopeControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly AssemblyScopeControlSet categoryPosition = new AssemblyScopeControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblyScopeGroupConverter

    internal sealed partial class AssemblyScopeGroupConverter
    {
        #region Constants

        protected internal static readonly AssemblyScopeGroupConverter categoryPosition = new AssemblyScopeGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssemblySerializerControlSet

    internal sealed partial class AssemblySerializerControlSet
    {
        #region Constants

        /// <summary>
        /// Reassigning AssemblySerializerControlSet.categoryPosition anywhere outside this
        /// initializer, or a static constructor of this class, is a compile error because the field
        /// is readonly.
        /// </summary>
        protected internal static readonly AssemblySerializerControlSet categoryPosition = new AssemblySerializerControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblySerializerGroupConverter

    internal sealed partial class AssemblySerializerGroupConverter
    {
        #region Constants

        protected internal static readonly AssemblySerializerGroupConverter categoryPosition = new AssemblySerializerGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssemblyServiceControlSet

    internal sealed partial class AssemblyServiceControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly AssemblyServiceControlSet categoryPosition = new AssemblyServiceControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblySetControlSet

    internal sealed partial class AssemblySetControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly AssemblySetControlSet categoryPosition = new AssemblySetControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblySetGroupConverter

    internal sealed partial class AssemblySetGroupConverter
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly AssemblySetGroupConverter categoryPosition = new AssemblySetGroupConverter();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblySettingsControlSet

    internal sealed partial class AssemblySettingsControlSet
    {
        #region Constants

        /// <summary>
        /// The instance has the exact type AssemblySettingsControlSet. Since the class is sealed,
        /// no subclass instance could ever be stored here, even if the initializer were changed.
        /// </summary>
        protected internal static readonly AssemblySettingsControlSet categoryPosition = new AssemblySettingsControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblySettingsGroupConverter

    internal sealed partial class AssemblySettingsGroupConverter
    {
        #region Constants

        protected internal static readonly AssemblySettingsGroupConverter categoryPosition = new AssemblySettingsGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssemblySiteControlSet

    internal sealed partial class AssemblySiteControlSet
    {
        #region Constants

        protected internal static readonly AssemblySiteControlSet categoryPosition = new AssemblySiteControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblySiteGroupConverter

    internal sealed partial class AssemblySiteGroupConverter
    {
        #region Constants

        protected internal static readonly AssemblySiteGroupConverter categoryPosition = new AssemblySiteGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssemblyStackControlSet

    internal sealed partial class AssemblyStackControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly AssemblyStackControlSet categoryPosition = new AssemblyStackControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssemblyStreamControlSet

    internal sealed partial class AssemblyStreamControlSet
    {
        #region Constants

        protected internal static readonly AssemblyStreamControlSet categoryPosition = new AssemblyStreamControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblyStreamGroupConverter

    internal sealed partial class AssemblyStreamGroupConverter
    {
        #region Constants

        protected internal static readonly AssemblyStreamGroupConverter categoryPosition = new AssemblyStreamGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssemblyTableControlSet

    internal sealed partial class AssemblyTableControlSet
    {
        #region Constants

        /// <summary>
        /// AssemblyTableControlSet, like AssemblyHelperControlSet, holds two instances. Both fields
        /// here are created in text order, with categoryPosition before parentQuery.
        /// </summary>
        protected internal static readonly AssemblyTableControlSet categoryPosition = new AssemblyTableControlSet();

        /// <summary>
        /// This is a second AssemblyTableControlSet object, distinct from categoryPosition. Code
        /// that treats the two fields as interchangeable would get two objects whose identity
        /// comparison is false.
        /// </summary>
        internal static readonly AssemblyTableControlSet parentQuery = new AssemblyTableControlSet();

        #endregion
    }

    #endregion

    #region Class AssemblyTableGroupConverter

    internal sealed partial class AssemblyTableGroupConverter
    {
        #region Constants

        protected internal static readonly AssemblyTableGroupConverter categoryPosition = new AssemblyTableGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssemblyTokenControlSet

    internal sealed partial class AssemblyTokenControlSet
    {
        #region Constants

        /// <summary>
        /// AssemblyTokenControlSet's region ends directly after the field with no blank line.
        /// Layout has no effect on the compiled class.
        /// </summary>
        protected internal static readonly AssemblyTokenControlSet categoryPosition = new AssemblyTokenControlSet();
        #endregion
    }

    #endregion

    #region Class AssemblyTreeControlSet

    internal sealed partial class AssemblyTreeControlSet
    {
        #region Constants

        protected internal static readonly AssemblyTreeControlSet categoryPosition = new AssemblyTreeControlSet();
        #endregion
    }

    #endregion

    #region Class AssemblyTreeGroupConverter

    internal sealed partial class AssemblyTreeGroupConverter
    {
        #region Constants

        protected internal static readonly AssemblyTreeGroupConverter categoryPosition = new AssemblyTreeGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssemblyTypeControlSet

    internal sealed partial class AssemblyTypeControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly AssemblyTypeControlSet categoryPosition = new AssemblyTypeControlSet();

        protected internal static readonly AssemblyTypeControlSet parentQuery = new AssemblyTypeControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class AssistantAttributeControlSet

    internal sealed partial class AssistantAttributeControlSet
    {
        #region Constants

        /// <summary>
        /// AssistantAttributeControlSet begins the run of Assistant classes. Each of those classes,
        /// like the ones above, has its own type initialization and its own single instance.
        /// </summary>
        internal static readonly AssistantAttributeControlSet categoryPosition = new AssistantAttributeControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantAttributeGroupConverter

    internal sealed partial class AssistantAttributeGroupConverter
    {
        #region Constants

        internal static readonly AssistantAttributeGroupConverter categoryPosition = new AssistantAttributeGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssistantCollectionControlSet

    internal sealed partial class AssistantCollectionControlSet
    {
        #region Constants

        internal static readonly AssistantCollectionControlSet categoryPosition = new AssistantCollectionControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantContextControlSet

    internal sealed partial class AssistantContextControlSet
    {
        #region Constants

        /// <summary>
        /// AssistantContextControlSet reverses the pattern of AssemblyTypeControlSet: here
        /// categoryPosition is protected internal and parentQuery is internal. The effective access
        /// is still the same for both fields.
        /// </summary>
        protected internal static readonly AssistantContextControlSet categoryPosition = new AssistantContextControlSet();

        /// <summary>
        /// parentQuery is initialized after categoryPosition and is a separate object. Both fields
        /// stay fixed once type initialization finishes, so any later read returns the same pair.
        /// </summary>
        internal static readonly AssistantContextControlSet parentQuery = new AssistantContextControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantContextGroupConverter

    internal sealed partial class AssistantContextGroupConverter
    {
        #region Constants

        protected internal static readonly AssistantContextGroupConverter categoryPosition = new AssistantContextGroupConverter();
        #endregion
    }

    #endregion

    #region Class AssistantControlSet

    internal sealed partial class AssistantControlSet
    {
        #region Constants

        /// <summary>
        /// AssistantControlSet and AssistantGroupConverter each receive only one instance. They are
        /// not linked by any field in this code.
        /// </summary>
        protected internal static readonly AssistantControlSet categoryPosition = new AssistantControlSet();
        #endregion
    }

    #endregion

    #region Class AssistantConverterControlSet

    internal sealed partial class AssistantConverterControlSet
    {
        #region Constants

        internal static readonly AssistantConverterControlSet categoryPosition = new AssistantConverterControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantDesignerControlSet

    internal sealed partial class AssistantDesignerControlSet
    {
        #region Constants

        protected internal static readonly AssistantDesignerControlSet categoryPosition = new AssistantDesignerControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantDictionaryControlSet

    internal sealed partial class AssistantDictionaryControlSet
    {
        #region Constants

        internal static readonly AssistantDictionaryControlSet categoryPosition = new AssistantDictionaryControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantDictionaryGroupConverter

    internal sealed partial class AssistantDictionaryGroupConverter
    {
        #region Constants

        protected internal static readonly AssistantDictionaryGroupConverter categoryPosition = new AssistantDictionaryGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssistantEditorControlSet

    internal sealed partial class AssistantEditorControlSet
    {
        #region Constants

        protected internal static readonly AssistantEditorControlSet categoryPosition = new AssistantEditorControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantEventArgsControlSet

    internal sealed partial class AssistantEventArgsControlSet
    {
        #region Constants

        protected internal static readonly AssistantEventArgsControlSet categoryPosition = new AssistantEventArgsControlSet();
        #endregion
    }

    #endregion

    #region Class AssistantFactoryControlSet

    internal sealed partial class AssistantFactoryControlSet
    {
        #region Constants

        protected internal static readonly AssistantFactoryControlSet categoryPosition = new AssistantFactoryControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantFactoryGroupConverter

    internal sealed partial class AssistantFactoryGroupConverter
    {
        #region Constants

        protected internal static readonly AssistantFactoryGroupConverter categoryPosition = new AssistantFactoryGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssistantGroupConverter

    internal sealed partial class AssistantGroupConverter
    {
        #region Constants

        /// <summary>
        /// If two threads first read AssistantGroupConverter.categoryPosition concurrently, one
        /// thread runs the initializer and the other waits. Both then receive the same reference,
        /// never a half-built second object.
        /// </summary>
        internal static readonly AssistantGroupConverter categoryPosition = new AssistantGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssistantHelperControlSet

    internal sealed partial class AssistantHelperControlSet
    {
        #region Constants

        internal static readonly AssistantHelperControlSet categoryPosition = new AssistantHelperControlSet();
        #endregion
    }

    #endregion

    #region Class AssistantHelperGroupConverter

    internal sealed partial class AssistantHelperGroupConverter
    {
        #region Constants

        protected internal static readonly AssistantHelperGroupConverter categoryPosition = new AssistantHelperGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssistantInfoControlSet

    internal sealed partial class AssistantInfoControlSet
    {
        #region Constants

        internal static readonly AssistantInfoControlSet categoryPosition = new AssistantInfoControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantInfoGroupConverter

    internal sealed partial class AssistantInfoGroupConverter
    {
        #region Constants

        internal static readonly AssistantInfoGroupConverter categoryPosition = new AssistantInfoGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssistantInvokerControlSet

    internal sealed partial class AssistantInvokerControlSet
    {
        #region Constants

        protected internal static readonly AssistantInvokerControlSet categoryPosition = new AssistantInvokerControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantInvokerGroupConverter

    internal sealed partial class AssistantInvokerGroupConverter
    {
        #region Constants

        internal static readonly AssistantInvokerGroupConverter categoryPosition = new AssistantInvokerGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssistantLayoutControlSet

    internal sealed partial class AssistantLayoutControlSet
    {
        #region Constants

        internal static readonly AssistantLayoutControlSet categoryPosition = new AssistantLayoutControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantLayoutGroupConverter

    internal sealed partial class AssistantLayoutGroupConverter
    {
        #region Constants

        /// <summary>
        /// The field in AssistantLayoutGroupConverter is protected internal. It behaves exactly
        /// like the internal fields nearby, because the class is sealed.
        /// </summary>
        protected internal static readonly AssistantLayoutGroupConverter categoryPosition = new AssistantLayoutGroupConverter();
        #endregion
    }

    #endregion

    #region Class AssistantListControlSet

    internal sealed partial class AssistantListControlSet
    {
        #region Constants

        internal static readonly AssistantListControlSet categoryPosition = new AssistantListControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantListGroupConverter

    internal sealed partial class AssistantListGroupConverter
    {
        #region Constants

        protected internal static readonly AssistantListGroupConverter categoryPosition = new AssistantListGroupConverter();
        #endregion
    }

    #endregion

    #region Class AssistantLoaderControlSet

    internal sealed partial class AssistantLoaderControlSet
    {
        #region Constants

        internal static readonly AssistantLoaderControlSet categoryPosition = new AssistantLoaderControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantManagerControlSet

    internal sealed partial class AssistantManagerControlSet
    {
        #region Constants

        internal static readonly AssistantManagerControlSet categoryPosition = new AssistantManagerControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantManagerGroupConverter

    internal sealed partial class AssistantManagerGroupConverter
    {
        #region Constants

        internal static readonly AssistantManagerGroupConverter categoryPosition = new AssistantManagerGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssistantOptionsControlSet

    internal sealed partial class AssistantOptionsControlSet
    {
        #region Constants

        protected internal static readonly AssistantOptionsControlSet categoryPosition = new AssistantOptionsControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantOptionsGroupConverter

    internal sealed partial class AssistantOptionsGroupConverter
    {
        #region Constants

        protected internal static readonly AssistantOptionsGroupConverter categoryPosition = new AssistantOptionsGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssistantProviderControlSet

    internal sealed partial class AssistantProviderControlSet
    {
        #region Constants

        protected internal static readonly AssistantProviderControlSet categoryPosition = new AssistantProviderControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantQueueControlSet

    internal sealed partial class AssistantQueueControlSet
    {
        #region Constants

        internal static readonly AssistantQueueControlSet categoryPosition = new AssistantQueueControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantResolverControlSet

    internal sealed partial class AssistantResolverControlSet
    {
        #region Constants

        protected internal static readonly AssistantResolverControlSet categoryPosition = new AssistantResolverControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantScopeControlSet

    internal sealed partial class AssistantScopeControlSet
    {
        #region Constants

        internal static readonly AssistantScopeControlSet categoryPosition = new AssistantScopeControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantScopeGroupConverter

    internal sealed partial class AssistantScopeGroupConverter
    {
        #region Constants

        protected internal static readonly AssistantScopeGroupConverter categoryPosition = new AssistantScopeGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssistantSerializerControlSet

    internal sealed partial class AssistantSerializerControlSet
    {
        #region Constants

        protected internal static readonly AssistantSerializerControlSet categoryPosition = new AssistantSerializerControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantSerializerGroupConverter

    internal sealed partial class AssistantSerializerGroupConverter
    {
        #region Constants

        protected internal static readonly AssistantSerializerGroupConverter categoryPosition = new AssistantSerializerGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssistantServiceControlSet

    internal sealed partial class AssistantServiceControlSet
    {
        #region Constants

        protected internal static readonly AssistantServiceControlSet categoryPosition = new AssistantServiceControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantServiceGroupConverter

    internal sealed partial class AssistantServiceGroupConverter
    {
        #region Constants

        internal static readonly AssistantServiceGroupConverter categoryPosition = new AssistantServiceGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssistantSetControlSet

    internal sealed partial class AssistantSetControlSet
    {
        #region Constants

        protected internal static readonly AssistantSetControlSet categoryPosition = new AssistantSetControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantSetGroupConverter

    internal sealed partial class AssistantSetGroupConverter
    {
        #region Constants

        internal static readonly AssistantSetGroupConverter categoryPosition = new AssistantSetGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssistantSettingsControlSet

    internal sealed partial class AssistantSettingsControlSet
    {
        #region Constants

        protected internal static readonly AssistantSettingsControlSet categoryPosition = new AssistantSettingsControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantSettingsGroupConverter

    internal sealed partial class AssistantSettingsGroupConverter
    {
        #region Constants

        protected internal static readonly AssistantSettingsGroupConverter categoryPosition = new AssistantSettingsGroupConverter();
        #endregion
    }

    #endregion

    #region Class AssistantSiteControlSet

    internal sealed partial class AssistantSiteControlSet
    {
        #region Constants

        internal static readonly AssistantSiteControlSet categoryPosition = new AssistantSiteControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantSiteGroupConverter

    internal sealed partial class AssistantSiteGroupConverter
    {
        #region Constants

        protected internal static readonly AssistantSiteGroupConverter categoryPosition = new AssistantSiteGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssistantStackControlSet

    internal sealed partial class AssistantStackControlSet
    {
        #region Constants

        protected internal static readonly AssistantStackControlSet categoryPosition = new AssistantStackControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantStackGroupConverter

    internal sealed partial class AssistantStackGroupConverter
    {
        #region Constants

        protected internal static readonly AssistantStackGroupConverter categoryPosition = new AssistantStackGroupConverter();
        #endregion
    }

    #endregion

    #region Class AssistantStreamControlSet

    internal sealed partial class AssistantStreamControlSet
    {
        #region Constants

        internal static readonly AssistantStreamControlSet categoryPosition = new AssistantStreamControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantTableControlSet

    internal sealed partial class AssistantTableControlSet
    {
        #region Constants

        protected internal static readonly AssistantTableControlSet categoryPosition = new AssistantTableControlSet();
        #endregion
    }

    #endregion

    #region Class AssistantTokenControlSet

    internal sealed partial class AssistantTokenControlSet
    {
        #region Constants

        internal static readonly AssistantTokenControlSet categoryPosition = new AssistantTokenControlSet();

        #endregion
    }

    #endregion

    #region Class AssistantTokenGroupConverter

    internal sealed partial class AssistantTokenGroupConverter
    {
        #region Constants

        internal static readonly AssistantTokenGroupConverter categoryPosition = new AssistantTokenGroupConverter();

        #endregion
    }

    #endregion

    #region Class AssistantTreeControlSet

    internal sealed partial class AssistantTreeControlSet
    {
        #region Constants

        /// <summary>
        /// AssistantTreeControlSet has no parentQuery field, unlike AssemblyTableControlSet. Its
        /// class holds exactly one static instance.
        /// </summary>
        protected internal static readonly AssistantTreeControlSet categoryPosition = new AssistantTreeControlSet();
        #endregion
    }

    #endregion

    #region Class AssistantTypeControlSet

    internal sealed partial class AssistantTypeControlSet
    {
        #region Constants

        protected internal static readonly AssistantTypeControlSet categoryPosition = new AssistantTypeControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapAttributeControlSet

    internal sealed partial class BitmapAttributeControlSet
    {
        #region Constants

        /// <summary>
        /// BitmapAttributeControlSet opens the Bitmap run. Its field follows the same one-instance,
        /// once-initialized rule as every class above.
        /// </summary>
        internal static readonly BitmapAttributeControlSet categoryPosition = new BitmapAttributeControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapCollectionControlSet

    internal sealed partial class BitmapCollectionControlSet
    {
        #region Constants

        internal static readonly BitmapCollectionControlSet categoryPosition = new BitmapCollectionControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapCollectionGroupConverter

    internal sealed partial class BitmapCollectionGroupConverter
    {
        #region Constants

        internal static readonly BitmapCollectionGroupConverter categoryPosition = new BitmapCollectionGroupConverter();

        #endregion
    }

    #endregion

    #region Class BitmapContextControlSet

    internal sealed partial class BitmapContextControlSet
    {
        #region Constants

        internal static readonly BitmapContextControlSet categoryPosition = new BitmapContextControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapControlSet

    internal sealed partial class BitmapControlSet
    {
        #region Constants

        protected internal static readonly BitmapControlSet categoryPosition = new BitmapControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapConverterControlSet

    internal sealed partial class BitmapConverterControlSet
    {
        #region Constants

        internal static readonly BitmapConverterControlSet categoryPosition = new BitmapConverterControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapConverterGroupConverter

    internal sealed partial class BitmapConverterGroupConverter
    {
        #region Constants

        protected internal static readonly BitmapConverterGroupConverter categoryPosition = new BitmapConverterGroupConverter();

        #endregion
    }

    #endregion

    #region Class BitmapDesignerControlSet

    internal sealed partial class BitmapDesignerControlSet
    {
        #region Constants

        protected internal static readonly BitmapDesignerControlSet categoryPosition = new BitmapDesignerControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapDictionaryControlSet

    internal sealed partial class BitmapDictionaryControlSet
    {
        #region Constants

        protected internal static readonly BitmapDictionaryControlSet categoryPosition = new BitmapDictionaryControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapDictionaryGroupConverter

    internal sealed partial class BitmapDictionaryGroupConverter
    {
        #region Constants

        internal static readonly BitmapDictionaryGroupConverter categoryPosition = new BitmapDictionaryGroupConverter();

        #endregion
    }

    #endregion

    #region Class BitmapEditorControlSet

    internal sealed partial class BitmapEditorControlSet
    {
        #region Constants

        protected internal static readonly BitmapEditorControlSet categoryPosition = new BitmapEditorControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapEventArgsControlSet

    internal sealed partial class BitmapEventArgsControlSet
    {
        #region Constants

        /// <summary>
        /// BitmapEventArgsControlSet holds two instances. This internal one is created first, and
        /// the initializer for parentQuery runs after it.
        /// </summary>
        internal static readonly BitmapEventArgsControlSet categoryPosition = new BitmapEventArgsControlSet();

        /// <summary>
        /// The second BitmapEventArgsControlSet object is built by a separate constructor call, so
        /// its state, if any, is separate from categoryPosition. A change to one object does not
        /// show up through the other field.
        /// </summary>
        protected internal static readonly BitmapEventArgsControlSet parentQuery = new BitmapEventArgsControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapEventArgsGroupConverter

    internal sealed partial class BitmapEventArgsGroupConverter
    {
        #region Constants

        internal static readonly BitmapEventArgsGroupConverter categoryPosition = new BitmapEventArgsGroupConverter();

        #endregion
    }

    #endregion

    #region Class BitmapFactoryControlSet

    internal sealed partial class BitmapFactoryControlSet
    {
        #region Constants

        protected internal static readonly BitmapFactoryControlSet categoryPosition = new BitmapFactoryControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapFactoryGroupConverter

    internal sealed partial class BitmapFactoryGroupConverter
    {
        #region Constants

        protected internal static readonly BitmapFactoryGroupConverter categoryPosition = new BitmapFactoryGroupConverter();

        #endregion
    }

    #endregion

    #region Class BitmapGroupConverter

    internal sealed partial class BitmapGroupConverter
    {
        #region Constants

        /// <summary>
        /// A failure in the BitmapGroupConverter constructor would poison only this class's type
        /// initialization. The other classes in the file are initialized separately and would not
        /// be affected.
        /// </summary>
        protected internal static readonly BitmapGroupConverter categoryPosition = new BitmapGroupConverter();

        #endregion
    }

    #endregion

    #region Class BitmapHelperControlSet

    internal sealed partial class BitmapHelperControlSet
    {
        #region Constants

        protected internal static readonly BitmapHelperControlSet categoryPosition = new BitmapHelperControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapHelperGroupConverter

    internal sealed partial class BitmapHelperGroupConverter
    {
        #region Constants

        protected internal static readonly BitmapHelperGroupConverter categoryPosition = new BitmapHelperGroupConverter();

        #endregion
    }

    #endregion

    #region Class BitmapInfoControlSet

    internal sealed partial class BitmapInfoControlSet
    {
        #region Constants

        internal static readonly BitmapInfoControlSet categoryPosition = new BitmapInfoControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapInfoGroupConverter

    internal sealed partial class BitmapInfoGroupConverter
    {
        #region Constants

        protected internal static readonly BitmapInfoGroupConverter categoryPosition = new BitmapInfoGroupConverter();

        #endregion
    }

    #endregion

    #region Class BitmapInvokerControlSet

    internal sealed partial class BitmapInvokerControlSet
    {
        #region Constants

        protected internal static readonly BitmapInvokerControlSet categoryPosition = new BitmapInvokerControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapLayoutControlSet

    internal sealed partial class BitmapLayoutControlSet
    {
        #region Constants

        internal static readonly BitmapLayoutControlSet categoryPosition = new BitmapLayoutControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapListControlSet

    internal sealed partial class BitmapListControlSet
    {
        #region Constants

        internal static readonly BitmapListControlSet categoryPosition = new BitmapListControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapLoaderControlSet

    internal sealed partial class BitmapLoaderControlSet
    {
        #region Constants

        protected internal static readonly BitmapLoaderControlSet categoryPosition = new BitmapLoaderControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapManagerControlSet

    internal sealed partial class BitmapManagerControlSet
    {
        #region Constants

        protected internal static readonly BitmapManagerControlSet categoryPosition = new BitmapManagerControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapOptionsControlSet

    internal sealed partial class BitmapOptionsControlSet
    {
        #region Constants

        protected internal static readonly BitmapOptionsControlSet categoryPosition = new BitmapOptionsControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapProviderControlSet

    internal sealed partial class BitmapProviderControlSet
    {
        #region Constants

        internal static readonly BitmapProviderControlSet categoryPosition = new BitmapProviderControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapProviderGroupConverter

    internal sealed partial class BitmapProviderGroupConverter
    {
        #region Constants

        protected internal static readonly BitmapProviderGroupConverter categoryPosition = new BitmapProviderGroupConverter();

        #endregion
    }

    #endregion

    #region Class BitmapQueueControlSet

    internal sealed partial class BitmapQueueControlSet
    {
        #region Constants

        protected internal static readonly BitmapQueueControlSet categoryPosition = new BitmapQueueControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapQueueGroupConverter

    internal sealed partial class BitmapQueueGroupConverter
    {
        #region Constants

        internal static readonly BitmapQueueGroupConverter categoryPosition = new BitmapQueueGroupConverter();

        #endregion
    }

    #endregion

    #region Class BitmapResolverControlSet

    internal sealed partial class BitmapResolverControlSet
    {
        #region Constants

        internal static readonly BitmapResolverControlSet categoryPosition = new BitmapResolverControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapScopeControlSet

    internal sealed partial class BitmapScopeControlSet
    {
        #region Constants

        internal static readonly BitmapScopeControlSet categoryPosition = new BitmapScopeControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapSerializerControlSet

    internal sealed partial class BitmapSerializerControlSet
    {
        #region Constants

        internal static readonly BitmapSerializerControlSet categoryPosition = new BitmapSerializerControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapSerializerGroupConverter

    internal sealed partial class BitmapSerializerGroupConverter
    {
        #region Constants

        protected internal static readonly BitmapSerializerGroupConverter categoryPosition = new BitmapSerializerGroupConverter();

        #endregion
    }

    #endregion

    #region Class BitmapServiceControlSet

    internal sealed partial class BitmapServiceControlSet
    {
        #region Constants

        internal static readonly BitmapServiceControlSet categoryPosition = new BitmapServiceControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapServiceGroupConverter

    internal sealed partial class BitmapServiceGroupConverter
    {
        #region Constants

        protected internal static readonly BitmapServiceGroupConverter categoryPosition = new BitmapServiceGroupConverter();

        #endregion
    }

    #endregion

    #region Class BitmapSetControlSet

    internal sealed partial class BitmapSetControlSet
    {
        #region Constants

        /// <summary>
        /// BitmapSetControlSet.categoryPosition is protected internal, which here gives the same
        /// access as internal.
        /// </summary>
        protected internal static readonly BitmapSetControlSet categoryPosition = new BitmapSetControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapSettingsControlSet

    internal sealed partial class BitmapSettingsControlSet
    {
        #region Constants

        protected internal static readonly BitmapSettingsControlSet categoryPosition = new BitmapSettingsControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapSettingsGroupConverter

    internal sealed partial class BitmapSettingsGroupConverter
    {
        #region Constants

        internal static readonly BitmapSettingsGroupConverter categoryPosition = new BitmapSettingsGroupConverter();

        #endregion
    }

    #endregion

    #region Class BitmapSiteControlSet

    internal sealed partial class BitmapSiteControlSet
    {
        #region Constants

        protected internal static readonly BitmapSiteControlSet categoryPosition = new BitmapSiteControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapStackControlSet

    internal sealed partial class BitmapStackControlSet
    {
        #region Constants

        internal static readonly BitmapStackControlSet categoryPosition = new BitmapStackControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapStackGroupConverter

    internal sealed partial class BitmapStackGroupConverter
    {
        #region Constants

        protected internal static readonly BitmapStackGroupConverter categoryPosition = new BitmapStackGroupConverter();

        #endregion
    }

    #endregion

    #region Class BitmapStreamControlSet

    internal sealed partial class BitmapStreamControlSet
    {
        #region Constants

        internal static readonly BitmapStreamControlSet categoryPosition = new BitmapStreamControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapStreamGroupConverter

    internal sealed partial class BitmapStreamGroupConverter
    {
        #region Constants

        protected internal static readonly BitmapStreamGroupConverter categoryPosition = new BitmapStreamGroupConverter();

        #endregion
    }

    #endregion

    #region Class BitmapTableControlSet

    internal sealed partial class BitmapTableControlSet
    {
        #region Constants

        internal static readonly BitmapTableControlSet categoryPosition = new BitmapTableControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapTokenControlSet

    internal sealed partial class BitmapTokenControlSet
    {
        #region Constants

        protected internal static readonly BitmapTokenControlSet categoryPosition = new BitmapTokenControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapTokenGroupConverter

    internal sealed partial class BitmapTokenGroupConverter
    {
        #region Constants

        internal static readonly BitmapTokenGroupConverter categoryPosition = new BitmapTokenGroupConverter();

        #endregion
    }

    #endregion

    #region Class BitmapTreeControlSet

    internal sealed partial class BitmapTreeControlSet
    {
        #region Constants

        protected internal static readonly BitmapTreeControlSet categoryPosition = new BitmapTreeControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapTypeControlSet

    internal sealed partial class BitmapTypeControlSet
    {
        #region Constants

        /// <summary>
        /// BitmapTypeControlSet ends the Bitmap ControlSet classes. Its static instance is still
        /// created lazily, before its first use, and not when the file is loaded.
        /// </summary>
        protected internal static readonly BitmapTypeControlSet categoryPosition = new BitmapTypeControlSet();

        #endregion
    }

    #endregion

    #region Class BitmapTypeGroupConverter

    internal sealed partial class BitmapTypeGroupConverter
    {
        #region Constants

        internal static readonly BitmapTypeGroupConverter categoryPosition = new BitmapTypeGroupConverter();

        #endregion
    }

    #endregion

    #region Class BookmarkAttributeControlSet

    internal sealed partial class BookmarkAttributeControlSet
    {
        #region Constants

        /// <summary>
        /// BookmarkAttributeControlSet opens the Bookmark run. Because it declares no static
        /// constructor, its initializer timing follows the beforefieldinit rule.
        /// </summary>
        protected internal static readonly BookmarkAttributeControlSet categoryPosition = new BookmarkAttributeControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkAttributeGroupConverter

    internal sealed partial class BookmarkAttributeGroupConverter
    {
        #region Constants

        protected internal static readonly BookmarkAttributeGroupConverter categoryPosition = new BookmarkAttributeGroupConverter();

        #endregion
    }

    #endregion

    #region Class BookmarkCollectionControlSet

    internal sealed partial class BookmarkCollectionControlSet
    {
        #region Constants
#pragma warning disable CS0436

        protected internal static readonly BookmarkCollectionControlSet categoryPosition = new BookmarkCollectionControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BookmarkCollectionGroupConverter

    internal sealed partial class BookmarkCollectionGroupConverter
    {
        #region Constants

        internal static readonly BookmarkCollectionGroupConverter categoryPosition = new BookmarkCollectionGroupConverter();
        #endregion
    }

    #endregion

    #region Class BookmarkContextControlSet

    internal sealed partial class BookmarkContextControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly BookmarkContextControlSet categoryPosition = new BookmarkContextControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BookmarkContextGroupConverter

    internal sealed partial class BookmarkContextGroupConverter
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly BookmarkContextGroupConverter categoryPosition = new BookmarkContextGroupConverter();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BookmarkControlSet

    internal sealed partial class BookmarkControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly BookmarkControlSet categoryPosition = new BookmarkControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BookmarkConverterControlSet

    internal sealed partial class BookmarkConverterControlSet
    {
        #region Constants

        protected internal static readonly BookmarkConverterControlSet categoryPosition = new BookmarkConverterControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkConverterGroupConverter

    internal sealed partial class BookmarkConverterGroupConverter
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly BookmarkConverterGroupConverter categoryPosition = new BookmarkConverterGroupConverter();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BookmarkDesignerControlSet

    internal sealed partial class BookmarkDesignerControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly BookmarkDesignerControlSet categoryPosition = new BookmarkDesignerControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BookmarkDesignerGroupConverter

    internal sealed partial class BookmarkDesignerGroupConverter
    {
        #region Constants

        protected internal static readonly BookmarkDesignerGroupConverter categoryPosition = new BookmarkDesignerGroupConverter();

        #endregion
    }

    #endregion

    #region Class BookmarkDictionaryControlSet

    internal sealed partial class BookmarkDictionaryControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly BookmarkDictionaryControlSet categoryPosition = new BookmarkDictionaryControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BookmarkDictionaryGroupConverter

    internal sealed partial class BookmarkDictionaryGroupConverter
    {
        #region Constants

        protected internal static readonly BookmarkDictionaryGroupConverter categoryPosition = new BookmarkDictionaryGroupConverter();

        #endregion
    }

    #endregion

    #region Class BookmarkEditorControlSet

    internal sealed partial class BookmarkEditorControlSet
    {
        #region Constants

        protected internal static readonly BookmarkEditorControlSet categoryPosition = new BookmarkEditorControlSet();
        #endregion
    }

    #endregion

    #region Class BookmarkEditorGroupConverter

    internal sealed partial class BookmarkEditorGroupConverter
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly BookmarkEditorGroupConverter categoryPosition = new BookmarkEditorGroupConverter();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BookmarkEventArgsControlSet

    internal sealed partial class BookmarkEventArgsControlSet
    {
        #region Constants

        protected internal static readonly BookmarkEventArgsControlSet categoryPosition = new BookmarkEventArgsControlSet();
        #endregion
    }

    #endregion

    #region Class BookmarkEventArgsGroupConverter

    internal sealed partial class BookmarkEventArgsGroupConverter
    {
        #region Constants

        internal static readonly BookmarkEventArgsGroupConverter categoryPosition = new BookmarkEventArgsGroupConverter();

        #endregion
    }

    #endregion

    #region Class BookmarkFactoryControlSet

    internal sealed partial class BookmarkFactoryControlSet
    {
        #region Constants

        protected internal static readonly BookmarkFactoryControlSet categoryPosition = new BookmarkFactoryControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkGroupConverter

    internal sealed partial class BookmarkGroupConverter
    {
        #region Constants

        protected internal static readonly BookmarkGroupConverter categoryPosition = new BookmarkGroupConverter();

        #endregion
    }

    #endregion

    #region Class BookmarkHelperControlSet

    internal sealed partial class BookmarkHelperControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly BookmarkHelperControlSet categoryPosition = new BookmarkHelperControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BookmarkHelperGroupConverter

    internal sealed partial class BookmarkHelperGroupConverter
    {
        #region Constants

        protected internal static readonly BookmarkHelperGroupConverter categoryPosition = new BookmarkHelperGroupConverter();

        #endregion
    }

    #endregion

    #region Class BookmarkInfoControlSet

    internal sealed partial class BookmarkInfoControlSet
    {
        #region Constants

        protected internal static readonly BookmarkInfoControlSet categoryPosition = new BookmarkInfoControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkInfoGroupConverter

    internal sealed partial class BookmarkInfoGroupConverter
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly BookmarkInfoGroupConverter categoryPosition = new BookmarkInfoGroupConverter();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BookmarkInvokerControlSet

    internal sealed partial class BookmarkInvokerControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly BookmarkInvokerControlSet categoryPosition = new BookmarkInvokerControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BookmarkLayoutControlSet

    internal sealed partial class BookmarkLayoutControlSet
    {
        #region Constants

        protected internal static readonly BookmarkLayoutControlSet categoryPosition = new BookmarkLayoutControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkListControlSet

    internal sealed partial class BookmarkListControlSet
    {
        #region Constants

        protected internal static readonly BookmarkListControlSet categoryPosition = new BookmarkListControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkListGroupConverter

    internal sealed partial class BookmarkListGroupConverter
    {
        #region Constants

        internal static readonly BookmarkListGroupConverter categoryPosition = new BookmarkListGroupConverter();

        #endregion
    }

    #endregion

    #region Class BookmarkLoaderControlSet

    internal sealed partial class BookmarkLoaderControlSet
    {
        #region Constants

        protected internal static readonly BookmarkLoaderControlSet categoryPosition = new BookmarkLoaderControlSet();
        #endregion
    }

    #endregion

    #region Class BookmarkLoaderGroupConverter

    internal sealed partial class BookmarkLoaderGroupConverter
    {
        #region Constants

        protected internal static readonly BookmarkLoaderGroupConverter categoryPosition = new BookmarkLoaderGroupConverter();

        #endregion
    }

    #endregion

    #region Class BookmarkManagerControlSet

    internal sealed partial class BookmarkManagerControlSet
    {
        #region Constants

        protected internal static readonly BookmarkManagerControlSet categoryPosition = new BookmarkManagerControlSet();
        #endregion
    }

    #endregion

    #region Class BookmarkManagerGroupConverter

    internal sealed partial class BookmarkManagerGroupConverter
    {
        #region Constants

        internal static readonly BookmarkManagerGroupConverter categoryPosition = new BookmarkManagerGroupConverter();

        #endregion
    }

    #endregion

    #region Class BookmarkOptionsControlSet

    internal sealed partial class BookmarkOptionsControlSet
    {
        #region Constants

        protected internal static readonly BookmarkOptionsControlSet categoryPosition = new BookmarkOptionsControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkProviderControlSet

    internal sealed partial class BookmarkProviderControlSet
    {
        #region Constants

        internal static readonly BookmarkProviderControlSet categoryPosition = new BookmarkProviderControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkQueueControlSet

    internal sealed partial class BookmarkQueueControlSet
    {
        #region Constants

        protected internal static readonly BookmarkQueueControlSet categoryPosition = new BookmarkQueueControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkResolverControlSet

    internal sealed partial class BookmarkResolverControlSet
    {
        #region Constants

        internal static readonly BookmarkResolverControlSet categoryPosition = new BookmarkResolverControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkScopeControlSet

    internal sealed partial class BookmarkScopeControlSet
    {
        #region Constants

        protected internal static readonly BookmarkScopeControlSet categoryPosition = new BookmarkScopeControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkSerializerControlSet

    internal sealed partial class BookmarkSerializerControlSet
    {
        #region Constants

        internal static readonly BookmarkSerializerControlSet categoryPosition = new BookmarkSerializerControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkServiceControlSet

    internal sealed partial class BookmarkServiceControlSet
    {
        #region Constants

        internal static readonly BookmarkServiceControlSet categoryPosition = new BookmarkServiceControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkSetControlSet

    internal sealed partial class BookmarkSetControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly BookmarkSetControlSet categoryPosition = new BookmarkSetControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BookmarkSettingsControlSet

    internal sealed partial class BookmarkSettingsControlSet
    {
        #region Constants

        protected internal static readonly BookmarkSettingsControlSet categoryPosition = new BookmarkSettingsControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkSiteControlSet

    internal sealed partial class BookmarkSiteControlSet
    {
        #region Constants

        internal static readonly BookmarkSiteControlSet categoryPosition = new BookmarkSiteControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkSiteGroupConverter

    internal sealed partial class BookmarkSiteGroupConverter
    {
        #region Constants

        protected internal static readonly BookmarkSiteGroupConverter categoryPosition = new BookmarkSiteGroupConverter();

        #endregion
    }

    #endregion

    #region Class BookmarkStackControlSet

    internal sealed partial class BookmarkStackControlSet
    {
        #region Constants

        internal static readonly BookmarkStackControlSet categoryPosition = new BookmarkStackControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkStackGroupConverter

    internal sealed partial class BookmarkStackGroupConverter
    {
        #region Constants

        protected internal static readonly BookmarkStackGroupConverter categoryPosition = new BookmarkStackGroupConverter();

        #endregion
    }

    #endregion

    #region Class BookmarkStreamControlSet

    internal sealed partial class BookmarkStreamControlSet
    {
        #region Constants

        protected internal static readonly BookmarkStreamControlSet categoryPosition = new BookmarkStreamControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkTableControlSet

    internal sealed partial class BookmarkTableControlSet
    {
        #region Constants

        protected internal static readonly BookmarkTableControlSet categoryPosition = new BookmarkTableControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkTokenControlSet

    internal sealed partial class BookmarkTokenControlSet
    {
        #region Constants

        internal static readonly BookmarkTokenControlSet categoryPosition = new BookmarkTokenControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkTokenGroupConverter

    internal sealed partial class BookmarkTokenGroupConverter
    {
        #region Constants

        protected internal static readonly BookmarkTokenGroupConverter categoryPosition = new BookmarkTokenGroupConverter();

        #endregion
    }

    #endregion

    #region Class BookmarkTreeControlSet

    internal sealed partial class BookmarkTreeControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly BookmarkTreeControlSet categoryPosition = new BookmarkTreeControlSet();

        /// <summary>
        /// parentQuery is protected internal and is created after categoryPosition. Inside the
        /// constructor call for categoryPosition, reading parentQuery yields null.
        /// </summary>
        protected internal static readonly BookmarkTreeControlSet parentQuery = new BookmarkTreeControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BookmarkTreeGroupConverter

    internal sealed partial class BookmarkTreeGroupConverter
    {
        #region Constants
#pragma warning disable CS0436

        protected internal static readonly BookmarkTreeGroupConverter categoryPosition = new BookmarkTreeGroupConverter();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BookmarkTypeControlSet

    internal sealed partial class BookmarkTypeControlSet
    {
        #region Constants

        protected internal static readonly BookmarkTypeControlSet categoryPosition = new BookmarkTypeControlSet();

        #endregion
    }

    #endregion

    #region Class BookmarkTypeGroupConverter

    internal sealed partial class BookmarkTypeGroupConverter
    {
        #region Constants
#pragma warning disable CS0436

        protected internal static readonly BookmarkTypeGroupConverter categoryPosition = new BookmarkTypeGroupConverter();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BuilderAttributeControlSet

    internal sealed partial class BuilderAttributeControlSet
    {
        #region Constants

        /// <summary>
        /// BuilderAttributeControlSet opens the Builder run, which ends the file. Each class in it
        /// follows the same pattern of one static readonly self-instance.
        /// </summary>
        internal static readonly BuilderAttributeControlSet categoryPosition = new BuilderAttributeControlSet();

        #endregion
    }

    #endregion

    #region Class BuilderCollectionControlSet

    internal sealed partial class BuilderCollectionControlSet
    {
        #region Constants

        protected internal static readonly BuilderCollectionControlSet categoryPosition = new BuilderCollectionControlSet();

        #endregion
    }

    #endregion

    #region Class BuilderContextControlSet

    internal sealed partial class BuilderContextControlSet
    {
        #region Constants

        protected internal static readonly BuilderContextControlSet categoryPosition = new BuilderContextControlSet();

        #endregion
    }

    #endregion

    #region Class BuilderContextGroupConverter

    internal sealed partial class BuilderContextGroupConverter
    {
        #region Constants
#pragma warning disable CS0436

        protected internal static readonly BuilderContextGroupConverter categoryPosition = new BuilderContextGroupConverter();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BuilderControlSet

    internal sealed partial class BuilderControlSet
    {
        #region Constants

        internal static readonly BuilderControlSet categoryPosition = new BuilderControlSet();

        #endregion
    }

    #endregion

    #region Class BuilderConverterControlSet

    internal sealed partial class BuilderConverterControlSet
    {
        #region Constants

        internal static readonly BuilderConverterControlSet categoryPosition = new BuilderConverterControlSet();

        #endregion
    }

    #endregion

    #region Class BuilderDesignerControlSet

    internal sealed partial class BuilderDesignerControlSet
    {
        #region Constants

        protected internal static readonly BuilderDesignerControlSet categoryPosition = new BuilderDesignerControlSet();
        #endregion
    }

    #endregion

    #region Class BuilderDesignerGroupConverter

    internal sealed partial class BuilderDesignerGroupConverter
    {
        #region Constants

        internal static readonly BuilderDesignerGroupConverter categoryPosition = new BuilderDesignerGroupConverter();
        #endregion
    }

    #endregion

    #region Class BuilderDictionaryControlSet

    internal sealed partial class BuilderDictionaryControlSet
    {
        #region Constants

        internal static readonly BuilderDictionaryControlSet categoryPosition = new BuilderDictionaryControlSet();
        #endregion
    }

    #endregion

    #region Class BuilderEditorControlSet

    internal sealed partial class BuilderEditorControlSet
    {
        #region Constants

        protected internal static readonly BuilderEditorControlSet categoryPosition = new BuilderEditorControlSet();

        #endregion
    }

    #endregion

    #region Class BuilderEventArgsControlSet

    internal sealed partial class BuilderEventArgsControlSet
    {
        #region Constants

        internal static readonly BuilderEventArgsControlSet categoryPosition = new BuilderEventArgsControlSet();

        #endregion
    }

    #endregion

    #region Class BuilderFactoryControlSet

    internal sealed partial class BuilderFactoryControlSet
    {
        #region Constants

        internal static readonly BuilderFactoryControlSet categoryPosition = new BuilderFactoryControlSet();
        #endregion
    }

    #endregion

    #region Class BuilderFactoryGroupConverter

    internal sealed partial class BuilderFactoryGroupConverter
    {
        #region Constants

        protected internal static readonly BuilderFactoryGroupConverter categoryPosition = new BuilderFactoryGroupConverter();
        #endregion
    }

    #endregion

    #region Class BuilderGroupConverter

    internal sealed partial class BuilderGroupConverter
    {
        #region Constants

        protected internal static readonly BuilderGroupConverter categoryPosition = new BuilderGroupConverter();

        #endregion
    }

    #endregion

    #region Class BuilderHelperControlSet

    internal sealed partial class BuilderHelperControlSet
    {
        #region Constants
#pragma warning disable CS0436

        /// <summary>
        /// The restore directive follows this field directly, with no blank line between them.
        /// Placement between the field and the region end does not change which declarations the
        /// suppression covers.
        /// </summary>
        internal static readonly BuilderHelperControlSet categoryPosition = new BuilderHelperControlSet();
#pragma warning restore

        #endregion
    }

    #endregion

    #region Class BuilderHelperGroupConverter

    internal sealed partial class BuilderHelperGroupConverter
    {
        #region Constants

        internal static readonly BuilderHelperGroupConverter categoryPosition = new BuilderHelperGroupConverter();
        #endregion
    }

    #endregion

    #region Class BuilderInfoControlSet

    internal sealed partial class BuilderInfoControlSet
    {
        #region Constants

        protected internal static readonly BuilderInfoControlSet categoryPosition = new BuilderInfoControlSet();

        #endregion
    }

    #endregion

    #region Class BuilderInfoGroupConverter

    internal sealed partial class BuilderInfoGroupConverter
    {
        #region Constants

        internal static readonly BuilderInfoGroupConverter categoryPosition = new BuilderInfoGroupConverter();

        #endregion
    }

    #endregion

    #region Class BuilderInvokerControlSet

    internal sealed partial class BuilderInvokerControlSet
    {
        #region Constants

        internal static readonly BuilderInvokerControlSet categoryPosition = new BuilderInvokerControlSet();

        #endregion
    }

    #endregion

    #region Class BuilderInvokerGroupConverter

    internal sealed partial class BuilderInvokerGroupConverter
    {
        #region Constants

        protected internal static readonly BuilderInvokerGroupConverter categoryPosition = new BuilderInvokerGroupConverter();
        #endregion
    }

    #endregion

    #region Class BuilderLayoutControlSet

    internal sealed partial class BuilderLayoutControlSet
    {
        #region Constants

        internal static readonly BuilderLayoutControlSet categoryPosition = new BuilderLayoutControlSet();

        #endregion
    }

    #endregion

    #region Class BuilderLayoutGroupConverter

    internal sealed partial class BuilderLayoutGroupConverter
    {
        #region Constants

        internal static readonly BuilderLayoutGroupConverter categoryPosition = new BuilderLayoutGroupConverter();
        #endregion
    }

    #endregion

    #region Class BuilderListControlSet

    internal sealed partial class BuilderListControlSet
    {
        #region Constants

        protected internal static readonly BuilderListControlSet categoryPosition = new BuilderListControlSet();

        #endregion
    }

    #endregion

    #region Class BuilderLoaderControlSet

    internal sealed partial class BuilderLoaderControlSet
    {
        #region Constants

        internal static readonly BuilderLoaderControlSet categoryPosition = new BuilderLoaderControlSet();
        #endregion
    }

    #endregion

    #region Class BuilderManagerControlSet

    internal sealed partial class BuilderManagerControlSet
    {
        #region Constants

        protected internal static readonly BuilderManagerControlSet categoryPosition = new BuilderManagerControlSet();

        #endregion
    }

    #endregion

    #region Class BuilderOptionsControlSet

    internal sealed partial class BuilderOptionsControlSet
    {
        #region Constants

        protected internal static readonly BuilderOptionsControlSet categoryPosition = new BuilderOptionsControlSet();

        #endregion
    }

    #endregion

    #region Class BuilderOptionsGroupConverter

    internal sealed partial class BuilderOptionsGroupConverter
    {
        #region Constants

        protected internal static readonly BuilderOptionsGroupConverter categoryPosition = new BuilderOptionsGroupConverter();

        #endregion
    }

    #endregion

    #region Class BuilderProviderControlSet

    internal sealed partial class BuilderProviderControlSet
    {
        #region Constants

        protected internal static readonly BuilderProviderControlSet categoryPosition = new BuilderProviderControlSet();

        #endregion
    }

    #endregion

    #region Class BuilderProviderGroupConverter

    internal sealed partial class BuilderProviderGroupConverter
    {
        #region Constants
#pragma warning disable CS0436

        /// <summary>
        /// BuilderProviderGroupConverter is the only GroupConverter class with two instances. This
        /// internal one is created first.
        /// </summary>
        internal static readonly BuilderProviderGroupConverter categoryPosition = new BuilderProviderGroupConverter();

        /// <summary>
        /// This second BuilderProviderGroupConverter object is distinct from categoryPosition. Both
        /// are fixed once the class finishes initializing.
        /// </summary>
        protected internal static readonly BuilderProviderGroupConverter parentQuery = new BuilderProviderGroupConverter();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BuilderQueueControlSet

    internal sealed partial class BuilderQueueControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly BuilderQueueControlSet categoryPosition = new BuilderQueueControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BuilderResolverControlSet

    internal sealed partial class BuilderResolverControlSet
    {
        #region Constants

        protected internal static readonly BuilderResolverControlSet categoryPosition = new BuilderResolverControlSet();
        #endregion
    }

    #endregion

    #region Class BuilderScopeControlSet

    internal sealed partial class BuilderScopeControlSet
    {
        #region Constants
#pragma warning disable CS0436

        protected internal static readonly BuilderScopeControlSet categoryPosition = new BuilderScopeControlSet();

        /// <summary>
        /// parentQuery in BuilderScopeControlSet is built second, so during categoryPosition's
        /// construction this field still reads as null.
        /// </summary>
        internal static readonly BuilderScopeControlSet parentQuery = new BuilderScopeControlSet();

#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BuilderSerializerControlSet

    internal sealed partial class BuilderSerializerControlSet
    {
        #region Constants
#pragma warning disable CS0436

        internal static readonly BuilderSerializerControlSet categoryPosition = new BuilderSerializerControlSet();
#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BuilderServiceControlSet

    internal sealed partial class BuilderServiceControlSet
    {
        #region Constants

        internal static readonly BuilderServiceControlSet categoryPosition = new BuilderServiceControlSet();

        #endregion
    }

    #endregion

    #region Class BuilderServiceGroupConverter

    internal sealed partial class BuilderServiceGroupConverter
    {
        #region Constants
#pragma warning disable CS0436

        protected internal static readonly BuilderServiceGroupConverter categoryPosition = new BuilderServiceGroupConverter();
#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BuilderSetControlSet

    internal sealed partial class BuilderSetControlSet
    {
        #region Constants
#pragma warning disable CS0436

        /// <summary>
        /// BuilderSetControlSet follows the same bracketed pattern. Its single instance is
        /// independent of BuilderSetGroupConverter's instance below.
        /// </summary>
        protected internal static readonly BuilderSetControlSet categoryPosition = new BuilderSetControlSet();
#pragma warning restore
        #endregion
    }

    #endregion

    #region Class BuilderSetGroupConverter

    internal sealed partial class BuilderSetGroupConverter
    {
        #region Constants

        internal static readonly BuilderSetGroupConverter categoryPosition = new BuilderSetGroupConverter();

        #endregion
    }

    #endregion

    #region Class BuilderSettingsControlSet

    internal sealed partial class BuilderSettingsControlSet
    {
        #region Constants

        internal static readonly BuilderSettingsControlSet categoryPosition = new BuilderSettingsControlSet();

        #endregion
    }

    #endregion

    #region Class BuilderSiteControlSet

    internal sealed partial class BuilderSiteControlSet
    {
        #region Constants

        /// <summary>
        /// BuilderSiteControlSet is the last class in the file. Like the others, its
        /// categoryPosition is created once when the class is initialized and is never reassigned
        /// afterwards.
        /// </summary>
        internal static readonly BuilderSiteControlSet categoryPosition = new BuilderSiteControlSet();
        #endregion
    }

    #endregion
}
