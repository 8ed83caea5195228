/*
 * Declares sealed internal types in PrideZa.SMember; each has no instance state or methods and one
 * static read-only field, logLength, of its own type. No initializer or static constructor appears
 * anywhere in the file, so each field reads null. The types share no state: each field is a
 * separate static slot reached by qualifying it with its class name. Nothing runs at type
 * initialization, so the order in which the types are touched makes no difference.
 */
namespace PrideZa.SMember {
    
    internal sealed class BuilderAttributeProjectContext {
        internal static readonly BuilderAttributeProjectContext logLength;
    }
    
    internal sealed class BuilderCollectionProjectContext {
        protected internal static readonly BuilderCollectionProjectContext logLength;
    }
    
    internal sealed class BuilderContextDirectoryHelper {
        /// <summary>
        /// Importing two of these classes with using static would make a bare logLength ambiguous,
        /// since every class here gives its field the same name. Write
        /// BuilderContextDirectoryHelper.logLength instead.
        /// </summary>
        internal static readonly BuilderContextDirectoryHelper logLength;
    }
    
    internal sealed class BuilderContextProjectContext {
        protected internal static readonly BuilderContextProjectContext logLength;
    }
    
    internal sealed class BuilderConverterDirectoryHelper {
        protected internal static readonly BuilderConverterDirectoryHelper logLength;
    }
    
    internal sealed class BuilderConverterProjectContext {
        protected internal static readonly BuilderConverterProjectContext logLength;
    }
    
    internal sealed class BuilderDesignerProjectContext {
        internal static readonly BuilderDesignerProjectContext logLength;
    }
    
    internal sealed class BuilderDictionaryProjectContext {
        protected internal static readonly BuilderDictionaryProjectContext logLength;
    }
    
    internal sealed class BuilderDirectoryHelper {
        /// <summary>
        /// nameof(BuilderDirectoryHelper.logLength) gives the string logLength, the same result for
        /// every class here, so the name alone does not show which class a field belongs to.
        /// </summary>
        protected internal static readonly BuilderDirectoryHelper logLength;
    }
    
    internal sealed class BuilderEditorProjectContext {
        protected internal static readonly BuilderEditorProjectContext logLength;
    }
    
    internal sealed class BuilderEventArgsDirectoryHelper {
        protected internal static readonly BuilderEventArgsDirectoryHelper logLength;
    }
    
    internal sealed class BuilderEventArgsProjectContext {
        internal static readonly BuilderEventArgsProjectContext logLength;
    }
    
    internal sealed class BuilderFactoryDirectoryHelper {
        internal static readonly BuilderFactoryDirectoryHelper logLength;
    }
    
    internal sealed class BuilderFactoryProjectContext {
        /// <summary>
        /// Sealing prevents subclasses, so no derived type can hide logLength with a new member,
        /// and protected internal here grants the same access as internal.
        /// </summary>
        protected internal static readonly BuilderFactoryProjectContext logLength;
    }
    
    internal sealed class BuilderHelperDirectoryHelper {
        protected internal static readonly BuilderHelperDirectoryHelper logLength;
    }
    
    internal sealed class BuilderHelperProjectContext {
        protected internal static readonly BuilderHelperProjectContext logLength;
    }
    
    internal sealed class BuilderInfoDirectoryHelper {
        protected internal static readonly BuilderInfoDirectoryHelper logLength;
    }
    
    internal sealed class BuilderInfoProjectContext {
        internal static readonly BuilderInfoProjectContext logLength;
    }
    
    internal sealed class BuilderInvokerProjectContext {
        /// <summary>
        /// The default constructor takes no arguments and sets nothing, so every
        /// BuilderInvokerProjectContext instance has identical state and differs from the others
        /// only by reference.
        /// </summary>
        internal static readonly BuilderInvokerProjectContext logLength;
    }
    
    internal sealed class BuilderLayoutDirectoryHelper {
        internal static readonly BuilderLayoutDirectoryHelper logLength;
    }
    
    internal sealed class BuilderLayoutProjectContext {
        internal static readonly BuilderLayoutProjectContext logLength;
    }
    
    internal sealed class BuilderListProjectContext {
        protected internal static readonly BuilderListProjectContext logLength;
    }
    
    internal sealed class BuilderLoaderDirectoryHelper {
        protected internal static readonly BuilderLoaderDirectoryHelper logLength;
    }
    
    internal sealed class BuilderLoaderProjectContext {
        internal static readonly BuilderLoaderProjectContext logLength;
    }
    
    internal sealed class BuilderManagerDirectoryHelper {
        protected internal static readonly BuilderManagerDirectoryHelper logLength;
    }
    
    internal sealed class BuilderManagerProjectContext {
        internal static readonly BuilderManagerProjectContext logLength;
    }
    
    internal sealed class BuilderOptionsDirectoryHelper {
        internal static readonly BuilderOptionsDirectoryHelper logLength;
    }
    
    internal sealed class BuilderOptionsProjectContext {
        protected internal static readonly BuilderOptionsProjectContext logLength;
    }
    
    internal sealed class BuilderProjectContext {
        /// <summary>
        /// To give logLength a value, add an initializer on this line or a static constructor in
        /// the class; the read-only rule forbids setting it anywhere else.
        /// </summary>
        internal static readonly BuilderProjectContext logLength;
    }
    
    internal sealed class BuilderProviderProjectContext {
        protected internal static readonly BuilderProviderProjectContext logLength;
    }
    
    internal sealed class BuilderQueueDirectoryHelper {
        protected internal static readonly BuilderQueueDirectoryHelper logLength;
    }
    
    internal sealed class BuilderQueueProjectContext {
        protected internal static readonly BuilderQueueProjectContext logLength;
    }
    
    internal sealed class BuilderResolverDirectoryHelper {
        protected internal static readonly BuilderResolverDirectoryHelper logLength;
    }
    
    internal sealed class BuilderResolverProjectContext {
        internal static readonly BuilderResolverProjectContext logLength;
    }
    
    internal sealed class BuilderScopeDirectoryHelper {
        protected internal static readonly BuilderScopeDirectoryHelper logLength;
    }
    
    internal sealed class BuilderScopeProjectContext {
        protected internal static readonly BuilderScopeProjectContext logLength;
    }
    
    internal sealed class BuilderSerializerDirectoryHelper {
        internal static readonly BuilderSerializerDirectoryHelper logLength;
    }
    
    internal sealed class BuilderSerializerProjectContext {
        /// <summary>
        /// Dereferencing the field, as in BuilderSerializerProjectContext.logLength.GetType(),
        /// throws NullReferenceException because no instance is ever stored in it.
        /// </summary>
        protected internal static readonly BuilderSerializerProjectContext logLength;
    }
    
    internal sealed class BuilderServiceProjectContext {
        protected internal static readonly BuilderServiceProjectContext logLength;
    }
    
    internal sealed class BuilderSetProjectContext {
        protected internal static readonly BuilderSetProjectContext logLength;
    }
    
    internal sealed class BuilderSettingsProjectContext {
        protected internal static readonly BuilderSettingsProjectContext logLength;
    }
    
    internal sealed class BuilderSiteDirectoryHelper {
        internal static readonly BuilderSiteDirectoryHelper logLength;
    }
    
    internal sealed class BuilderSiteProjectContext {
        protected internal static readonly BuilderSiteProjectContext logLength;
    }
    
    internal sealed class BuilderStackProjectContext {
        protected internal static readonly BuilderStackProjectContext logLength;
    }
    
    internal sealed class BuilderStreamDirectoryHelper {
        internal static readonly BuilderStreamDirectoryHelper logLength;
    }
    
    internal sealed class BuilderStreamProjectContext {
        /// <summary>
        /// A static read-only field fixes the reference, not the object behind it. A stored
        /// instance could still change its own state, but this class has no instance fields that
        /// could change.
        /// </summary>
        internal static readonly BuilderStreamProjectContext logLength;
    }
    
    internal sealed class BuilderTableDirectoryHelper {
        protected internal static readonly BuilderTableDirectoryHelper logLength;
    }
    
    internal sealed class BuilderTableProjectContext {
        protected internal static readonly BuilderTableProjectContext logLength;
    }
    
    internal sealed class BuilderTokenDirectoryHelper {
        protected internal static readonly BuilderTokenDirectoryHelper logLength;
    }
    
    internal sealed class BuilderTokenProjectContext {
        internal static readonly BuilderTokenProjectContext logLength;
    }
    
    internal sealed class BuilderTreeProjectContext {
        protected internal static readonly BuilderTreeProjectContext logLength;
    }
    
    internal sealed class BuilderTypeProjectContext {
        /// <summary>
        /// typeof(BuilderTypeProjectContext).GetField("logLength", BindingFlags.Static |
        /// BindingFlags.NonPublic) returns this field, because reflection counts protected internal
        /// as non-public.
        /// </summary>
        protected internal static readonly BuilderTypeProjectContext logLength;
    }
}
