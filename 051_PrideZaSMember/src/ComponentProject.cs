/*
 * Declares the Component family of sealed internal types in PrideZa.SMember. Each consists only of
 * a static read-only field, logLength, typed as its own class. Nothing assigns those fields, so
 * each one reads null, and the classes neither call nor reference each other.
 */
namespace PrideZa.SMember {
    
    internal sealed class ComponentAttributeProjectContext {
        protected internal static readonly ComponentAttributeProjectContext logLength;
    }
    
    internal sealed class ComponentCollectionDirectoryHelper {
        protected internal static readonly ComponentCollectionDirectoryHelper logLength;
    }
    
    internal sealed class ComponentCollectionProjectContext {
        internal static readonly ComponentCollectionProjectContext logLength;
    }
    
    internal sealed class ComponentContextDirectoryHelper {
        internal static readonly ComponentContextDirectoryHelper logLength;
    }
    
    internal sealed class ComponentContextProjectContext {
        /// <summary>
        /// An unqualified logLength resolves to this field only inside
        /// ComponentContextProjectContext. Other classes must write
        /// ComponentContextProjectContext.logLength.
        /// </summary>
        protected internal static readonly ComponentContextProjectContext logLength;
    }
    
    internal sealed class ComponentConverterProjectContext {
        protected internal static readonly ComponentConverterProjectContext logLength;
    }
    
    internal sealed class ComponentDesignerDirectoryHelper {
        protected internal static readonly ComponentDesignerDirectoryHelper logLength;
    }
    
    internal sealed class ComponentDesignerProjectContext {
        protected internal static readonly ComponentDesignerProjectContext logLength;
    }
    
    internal sealed class ComponentDictionaryDirectoryHelper {
        protected internal static readonly ComponentDictionaryDirectoryHelper logLength;
    }
    
    internal sealed class ComponentDictionaryProjectContext {
        internal static readonly ComponentDictionaryProjectContext logLength;
    }
    
    internal sealed class ComponentEditorDirectoryHelper {
        internal static readonly ComponentEditorDirectoryHelper logLength;
    }
    
    internal sealed class ComponentEditorProjectContext {
        internal static readonly ComponentEditorProjectContext logLength;
    }
    
    internal sealed class ComponentEventArgsDirectoryHelper {
        protected internal static readonly ComponentEventArgsDirectoryHelper logLength;
    }
    
    internal sealed class ComponentEventArgsProjectContext {
        internal static readonly ComponentEventArgsProjectContext logLength;
    }
    
    internal sealed class ComponentFactoryDirectoryHelper {
        protected internal static readonly ComponentFactoryDirectoryHelper logLength;
    }
    
    internal sealed class ComponentFactoryProjectContext {
        protected internal static readonly ComponentFactoryProjectContext logLength;
    }
    
    internal sealed class ComponentHelperDirectoryHelper {
        internal static readonly ComponentHelperDirectoryHelper logLength;
    }
    
    internal sealed class ComponentHelperProjectContext {
        protected internal static readonly ComponentHelperProjectContext logLength;
    }
    
    internal sealed class ComponentInfoProjectContext {
        /// <summary>
        /// To store a shared instance here, assign it in an initializer or in a static constructor
        /// of ComponentInfoProjectContext. Until then, code that reads the field must handle null.
        /// </summary>
        protected internal static readonly ComponentInfoProjectContext logLength;
    }
}
