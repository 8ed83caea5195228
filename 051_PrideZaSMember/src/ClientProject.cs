/*
 * Declares the Client family of sealed internal types in PrideZa.SMember. Each has no instance
 * members and one static read-only field named logLength, typed as the class itself. The file
 * never assigns those fields, so each holds the default value for a reference, null. There is no
 * shared state and no call order to respect: each class stands alone, and a caller reaches a field
 * only by naming its class and must allow for null.
 */
namespace PrideZa.SMember {
    
    internal sealed class ClientAttributeDirectoryHelper {
        protected internal static readonly ClientAttributeDirectoryHelper logLength;
    }
    
    internal sealed class ClientAttributeProjectContext {
        protected internal static readonly ClientAttributeProjectContext logLength;
    }
    
    internal sealed class ClientCollectionDirectoryHelper {
        /// <summary>
        /// The field's value equals default(ClientCollectionDirectoryHelper), which is null. Static
        /// storage starts zeroed before any code runs, and nothing here replaces that value.
        /// </summary>
        protected internal static readonly ClientCollectionDirectoryHelper logLength;
    }
    
    internal sealed class ClientCollectionProjectContext {
        protected internal static readonly ClientCollectionProjectContext logLength;
    }
    
    internal sealed class ClientContextProjectContext {
        internal static readonly ClientContextProjectContext logLength;
    }
    
    internal sealed class ClientConverterDirectoryHelper {
        internal static readonly ClientConverterDirectoryHelper logLength;
    }
    
    internal sealed class ClientConverterProjectContext {
        protected internal static readonly ClientConverterProjectContext logLength;
    }
    
    internal sealed class ClientDesignerDirectoryHelper {
        protected internal static readonly ClientDesignerDirectoryHelper logLength;
    }
    
    internal sealed class ClientDesignerProjectContext {
        protected internal static readonly ClientDesignerProjectContext logLength;
    }
    
    internal sealed class ClientDictionaryDirectoryHelper {
        protected internal static readonly ClientDictionaryDirectoryHelper logLength;
    }
    
    internal sealed class ClientDictionaryProjectContext {
        internal static readonly ClientDictionaryProjectContext logLength;
    }
    
    internal sealed class ClientDirectoryHelper {
        /// <summary>
        /// Activator.CreateInstance(typeof(ClientDirectoryHelper)) succeeds because the class has
        /// the default public parameterless constructor. Creating an instance does not write static
        /// fields, so logLength is left as it was.
        /// </summary>
        protected internal static readonly ClientDirectoryHelper logLength;
    }
    
    internal sealed class ClientEditorDirectoryHelper {
        internal static readonly ClientEditorDirectoryHelper logLength;
    }
    
    internal sealed class ClientEditorProjectContext {
        protected internal static readonly ClientEditorProjectContext logLength;
    }
    
    internal sealed class ClientEventArgsDirectoryHelper {
        internal static readonly ClientEventArgsDirectoryHelper logLength;
    }
    
    internal sealed class ClientEventArgsProjectContext {
        /// <summary>
        /// internal here and protected internal elsewhere in the file give equal access, because
        /// the sealed class has no subclasses for the protected part to reach.
        /// </summary>
        internal static readonly ClientEventArgsProjectContext logLength;
    }
    
    internal sealed class ClientFactoryDirectoryHelper {
        internal static readonly ClientFactoryDirectoryHelper logLength;
    }
    
    internal sealed class ClientFactoryProjectContext {
        internal static readonly ClientFactoryProjectContext logLength;
    }
    
    internal sealed class ClientHelperDirectoryHelper {
        protected internal static readonly ClientHelperDirectoryHelper logLength;
    }
    
    internal sealed class ClientHelperProjectContext {
        internal static readonly ClientHelperProjectContext logLength;
    }
    
    internal sealed class ClientInfoProjectContext {
        protected internal static readonly ClientInfoProjectContext logLength;
    }
    
    internal sealed class ClientInvokerDirectoryHelper {
        protected internal static readonly ClientInvokerDirectoryHelper logLength;
    }
    
    internal sealed class ClientInvokerProjectContext {
        protected internal static readonly ClientInvokerProjectContext logLength;
    }
    
    internal sealed class ClientLayoutDirectoryHelper {
        internal static readonly ClientLayoutDirectoryHelper logLength;
    }
    
    internal sealed class ClientLayoutProjectContext {
        /// <summary>
        /// GetHashCode is not overridden, so each ClientLayoutProjectContext instance hashes by
        /// identity, and two instances used as dictionary keys stay distinct.
        /// </summary>
        internal static readonly ClientLayoutProjectContext logLength;
    }
    
    internal sealed class ClientListProjectContext {
        protected internal static readonly ClientListProjectContext logLength;
    }
    
    internal sealed class ClientLoaderDirectoryHelper {
        internal static readonly ClientLoaderDirectoryHelper logLength;
    }
    
    internal sealed class ClientLoaderProjectContext {
        internal static readonly ClientLoaderProjectContext logLength;
    }
    
    internal sealed class ClientManagerDirectoryHelper {
        internal static readonly ClientManagerDirectoryHelper logLength;
    }
    
    internal sealed class ClientManagerProjectContext {
        internal static readonly ClientManagerProjectContext logLength;
    }
    
    internal sealed class ClientOptionsDirectoryHelper {
        internal static readonly ClientOptionsDirectoryHelper logLength;
    }
    
    internal sealed class ClientOptionsProjectContext {
        protected internal static readonly ClientOptionsProjectContext logLength;
    }
    
    internal sealed class ClientProjectContext {
        /// <summary>
        /// ClientProjectContext.logLength is null, so the test ClientProjectContext.logLength is
        /// null evaluates to true on every read.
        /// </summary>
        protected internal static readonly ClientProjectContext logLength;
    }
    
    internal sealed class ClientProviderDirectoryHelper {
        protected internal static readonly ClientProviderDirectoryHelper logLength;
    }
    
    internal sealed class ClientProviderProjectContext {
        internal static readonly ClientProviderProjectContext logLength;
    }
    
    internal sealed class ClientQueueDirectoryHelper {
        protected internal static readonly ClientQueueDirectoryHelper logLength;
    }
    
    internal sealed class ClientQueueProjectContext {
        protected internal static readonly ClientQueueProjectContext logLength;
    }
    
    internal sealed class ClientResolverProjectContext {
        internal static readonly ClientResolverProjectContext logLength;
    }
    
    internal sealed class ClientScopeDirectoryHelper {
        internal static readonly ClientScopeDirectoryHelper logLength;
    }
    
    internal sealed class ClientScopeProjectContext {
        protected internal static readonly ClientScopeProjectContext logLength;
    }
    
    internal sealed class ClientSerializerDirectoryHelper {
        protected internal static readonly ClientSerializerDirectoryHelper logLength;
    }
    
    internal sealed class ClientSerializerProjectContext {
        /// <summary>
        /// A field initializer added here would run once, when ClientSerializerProjectContext is
        /// first initialized. The read-only rule would then keep that reference for the rest of the
        /// process.
        /// </summary>
        internal static readonly ClientSerializerProjectContext logLength;
    }
    
    internal sealed class ClientServiceProjectContext {
        protected internal static readonly ClientServiceProjectContext logLength;
    }
    
    internal sealed class ClientSetDirectoryHelper {
        protected internal static readonly ClientSetDirectoryHelper logLength;
    }
    
    internal sealed class ClientSetProjectContext {
        protected internal static readonly ClientSetProjectContext logLength;
    }
    
    internal sealed class ClientSettingsDirectoryHelper {
        protected internal static readonly ClientSettingsDirectoryHelper logLength;
    }
    
    internal sealed class ClientSettingsProjectContext {
        internal static readonly ClientSettingsProjectContext logLength;
    }
    
    internal sealed class ClientSiteProjectContext {
        internal static readonly ClientSiteProjectContext logLength;
    }
    
    internal sealed class ClientStackProjectContext {
        protected internal static readonly ClientStackProjectContext logLength;
    }
    
    internal sealed class ClientStreamDirectoryHelper {
        protected internal static readonly ClientStreamDirectoryHelper logLength;
    }
    
    internal sealed class ClientStreamProjectContext {
        protected internal static readonly ClientStreamProjectContext logLength;
    }
    
    internal sealed class ClientTableDirectoryHelper {
        internal static readonly ClientTableDirectoryHelper logLength;
    }
    
    internal sealed class ClientTableProjectContext {
        internal static readonly ClientTableProjectContext logLength;
    }
    
    internal sealed class ClientToken {
        
        /// <summary>
        /// A new ClientToken has nothing to show but its type: ToString returns
        /// PrideZa.SMember.ClientToken, the default from object.
        /// </summary>
        protected internal static readonly ClientToken logLength;
    }
    
    internal sealed class ClientTokenDirectoryHelper {
        internal static readonly ClientTokenDirectoryHelper logLength;
    }
    
    internal sealed class ClientTokenProjectContext {
        internal static readonly ClientTokenProjectContext logLength;
    }
    
    internal sealed class ClientTreeProjectContext {
        protected internal static readonly ClientTreeProjectContext logLength;
    }
    
    internal sealed class ClientTypeDirectoryHelper {
        internal static readonly ClientTypeDirectoryHelper logLength;
    }
    
    internal sealed class ClientTypeProjectContext {
        /// <summary>
        /// ClientTypeProjectContext shares no field with any other type, so giving its logLength a
        /// value would affect no other class in the file.
        /// </summary>
        protected internal static readonly ClientTypeProjectContext logLength;
    }
}
