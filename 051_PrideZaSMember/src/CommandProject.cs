/*
 * Declares the Command family of sealed internal types in PrideZa.SMember. Each class holds a
 * static read-only field of its own type named logLength, and CommandSetDirectoryHelper adds a
 * second one, logToken. None of these fields is assigned, so all of them read null. The classes
 * have no methods and no instance fields, and none refers to another, so nothing flows between
 * them and no order of use is required.
 */
namespace PrideZa.SMember {
    
    internal sealed class CommandAttributeDirectoryHelper {
        protected internal static readonly CommandAttributeDirectoryHelper logLength;
    }
    
    internal sealed class CommandAttributeProjectContext {
        protected internal static readonly CommandAttributeProjectContext logLength;
    }
    
    internal sealed class CommandCollectionProjectContext {
        /// <summary>
        /// A static field is reached through its type, not through an instance. Writing an instance
        /// variable of CommandCollectionProjectContext before .logLength does not compile; the
        /// prefix must be the class name.
        /// </summary>
        internal static readonly CommandCollectionProjectContext logLength;
    }
    
    internal sealed class CommandContextDirectoryHelper {
        internal static readonly CommandContextDirectoryHelper logLength;
    }
    
    internal sealed class CommandContextProjectContext {
        protected internal static readonly CommandContextProjectContext logLength;
    }
    
    internal sealed class CommandConverterProjectContext {
        protected internal static readonly CommandConverterProjectContext logLength;
    }
    
    internal sealed class CommandDesignerDirectoryHelper {
        internal static readonly CommandDesignerDirectoryHelper logLength;
    }
    
    internal sealed class CommandDesignerProjectContext {
        internal static readonly CommandDesignerProjectContext logLength;
    }
    
    internal sealed class CommandDictionaryDirectoryHelper {
        internal static readonly CommandDictionaryDirectoryHelper logLength;
    }
    
    internal sealed class CommandDictionaryProjectContext {
        protected internal static readonly CommandDictionaryProjectContext logLength;
    }
    
    internal sealed class CommandEditorDirectoryHelper {
        protected internal static readonly CommandEditorDirectoryHelper logLength;
    }
    
    internal sealed class CommandEditorProjectContext {
        internal static readonly CommandEditorProjectContext logLength;
    }
    
    internal sealed class CommandEventArgsDirectoryHelper {
        protected internal static readonly CommandEventArgsDirectoryHelper logLength;
    }
    
    internal sealed class CommandEventArgsProjectContext {
        protected internal static readonly CommandEventArgsProjectContext logLength;
    }
    
    internal sealed class CommandFactoryDirectoryHelper {
        protected internal static readonly CommandFactoryDirectoryHelper logLength;
    }
    
    internal sealed class CommandFactoryProjectContext {
        /// <summary>
        /// Like the other protected internal fields here, this one is reachable from any code in
        /// the assembly and from nothing more, as no subclass of a sealed class can exist.
        /// </summary>
        protected internal static readonly CommandFactoryProjectContext logLength;
    }
    
    internal sealed class CommandHelperDirectoryHelper {
        protected internal static readonly CommandHelperDirectoryHelper logLength;
    }
    
    internal sealed class CommandHelperProjectContext {
        internal static readonly CommandHelperProjectContext logLength;
    }
    
    internal sealed class CommandInfoDirectoryHelper {
        internal static readonly CommandInfoDirectoryHelper logLength;
    }
    
    internal sealed class CommandInfoProjectContext {
        protected internal static readonly CommandInfoProjectContext logLength;
    }
    
    internal sealed class CommandInvokerProjectContext {
        protected internal static readonly CommandInvokerProjectContext logLength;
    }
    
    internal sealed class CommandLayoutDirectoryHelper {
        protected internal static readonly CommandLayoutDirectoryHelper logLength;
    }
    
    internal sealed class CommandLayoutProjectContext {
        protected internal static readonly CommandLayoutProjectContext logLength;
    }
    
    internal sealed class CommandListDirectoryHelper {
        protected internal static readonly CommandListDirectoryHelper logLength;
    }
    
    internal sealed class CommandListProjectContext {
        internal static readonly CommandListProjectContext logLength;
    }
    
    internal sealed class CommandLoaderDirectoryHelper {
        protected internal static readonly CommandLoaderDirectoryHelper logLength;
    }
    
    internal sealed class CommandLoaderProjectContext {
        protected internal static readonly CommandLoaderProjectContext logLength;
    }
    
    internal sealed class CommandManagerDirectoryHelper {
        internal static readonly CommandManagerDirectoryHelper logLength;
    }
    
    internal sealed class CommandManagerProjectContext {
        internal static readonly CommandManagerProjectContext logLength;
    }
    
    internal sealed class CommandOptionsProjectContext {
        protected internal static readonly CommandOptionsProjectContext logLength;
    }
    
    internal sealed class CommandProjectContext {
        /// <summary>
        /// CommandProjectContext.logLength stays null because the class lacks both a field
        /// initializer and a static constructor, the only two places the language lets a static
        /// read-only field be written.
        /// </summary>
        protected internal static readonly CommandProjectContext logLength;
    }
    
    internal sealed class CommandProviderDirectoryHelper {
        protected internal static readonly CommandProviderDirectoryHelper logLength;
    }
    
    internal sealed class CommandProviderProjectContext {
        internal static readonly CommandProviderProjectContext logLength;
    }
    
    internal sealed class CommandQueueDirectoryHelper {
        internal static readonly CommandQueueDirectoryHelper logLength;
    }
    
    internal sealed class CommandQueueProjectContext {
        internal static readonly CommandQueueProjectContext logLength;
    }
    
    internal sealed class CommandResolverDirectoryHelper {
        protected internal static readonly CommandResolverDirectoryHelper logLength;
    }
    
    internal sealed class CommandResolverProjectContext {
        internal static readonly CommandResolverProjectContext logLength;
    }
    
    internal sealed class CommandScopeDirectoryHelper {
        internal static readonly CommandScopeDirectoryHelper logLength;
    }
    
    internal sealed class CommandScopeProjectContext {
        internal static readonly CommandScopeProjectContext logLength;
    }
    
    internal sealed class CommandSerializerDirectoryHelper {
        protected internal static readonly CommandSerializerDirectoryHelper logLength;
    }
    
    internal sealed class CommandSerializerProjectContext {
        internal static readonly CommandSerializerProjectContext logLength;
    }
    
    internal sealed class CommandServiceDirectoryHelper {
        protected internal static readonly CommandServiceDirectoryHelper logLength;
    }
    
    internal sealed class CommandServiceProjectContext {
        internal static readonly CommandServiceProjectContext logLength;
    }
    
    internal sealed class CommandSetDirectoryHelper {
        /// <summary>
        /// logLength and logToken are two separate static slots of CommandSetDirectoryHelper. Both
        /// start null and stay null, and setting one would not affect the other.
        /// </summary>
        internal static readonly CommandSetDirectoryHelper logLength;
        /// <summary>
        /// logToken is protected internal while logLength is internal; in this sealed class the two
        /// modifiers grant the same access.
        /// </summary>
        protected internal static readonly CommandSetDirectoryHelper logToken;
    }
    
    internal sealed class CommandSetProjectContext {
        internal static readonly CommandSetProjectContext logLength;
    }
    
    internal sealed class CommandSettingsDirectoryHelper {
        internal static readonly CommandSettingsDirectoryHelper logLength;
    }
    
    internal sealed class CommandSettingsProjectContext {
        internal static readonly CommandSettingsProjectContext logLength;
    }
    
    internal sealed class CommandSite {
        
        /// <summary>
        /// As with each logLength here, the field is per type, so every CommandSite object made
        /// with new sees the same null.
        /// </summary>
        protected internal static readonly CommandSite logLength;
    }
    
    internal sealed class CommandSiteDirectoryHelper {
        internal static readonly CommandSiteDirectoryHelper logLength;
    }
    
    internal sealed class CommandSiteProjectContext {
        protected internal static readonly CommandSiteProjectContext logLength;
    }
    
    internal sealed class CommandStackDirectoryHelper {
        internal static readonly CommandStackDirectoryHelper logLength;
    }
    
    internal sealed class CommandStackProjectContext {
        internal static readonly CommandStackProjectContext logLength;
    }
    
    internal sealed class CommandStreamDirectoryHelper {
        /// <summary>
        /// CommandStreamDirectoryHelper.logLength == CommandStreamProjectContext.logLength does not
        /// compile, because the two sealed classes are unrelated. object.ReferenceEquals accepts
        /// them and returns true, since both are null.
        /// </summary>
        protected internal static readonly CommandStreamDirectoryHelper logLength;
    }
    
    internal sealed class CommandStreamProjectContext {
        internal static readonly CommandStreamProjectContext logLength;
    }
    
    internal sealed class CommandTableDirectoryHelper {
        internal static readonly CommandTableDirectoryHelper logLength;
    }
    
    internal sealed class CommandTableProjectContext {
        internal static readonly CommandTableProjectContext logLength;
    }
    
    internal sealed class CommandToken {
        
        /// <summary>
        /// CommandToken.logLength is internal, so reflection finds it only with
        /// BindingFlags.NonPublic combined with BindingFlags.Static, and GetValue(null) returns
        /// null.
        /// </summary>
        internal static readonly CommandToken logLength;
    }
    
    internal sealed class CommandTokenDirectoryHelper {
        protected internal static readonly CommandTokenDirectoryHelper logLength;
    }
    
    internal sealed class CommandTokenProjectContext {
        protected internal static readonly CommandTokenProjectContext logLength;
    }
    
    internal sealed class CommandTreeProjectContext {
        protected internal static readonly CommandTreeProjectContext logLength;
    }
    
    internal sealed class CommandTypeDirectoryHelper {
        protected internal static readonly CommandTypeDirectoryHelper logLength;
    }
    
    internal sealed class CommandTypeProjectContext {
        /// <summary>
        /// CommandTypeProjectContext has no static constructor, so touching logLength runs no code
        /// and has no side effect.
        /// </summary>
        internal static readonly CommandTypeProjectContext logLength;
    }
}
