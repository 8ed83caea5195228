/*
 * Declares sealed internal types in PrideZa.SMember that hold no instance state and define no
 * methods. Each type carries one static read-only field typed as the class itself. No initializer
 * or static constructor sets any of those fields, so each stays null, and code reading one gets no
 * object to call members on. The types do not reference one another, so no call order or shared
 * state links them.
 */
namespace PrideZa.SMember {
    
    internal sealed class BitmapSiteProjectContext {
        /// <summary>
        /// Static read-only fields may be set only in their own initializer or in the type's static
        /// constructor. This class has neither and is not partial, so logLength stays null, and
        /// BitmapSiteProjectContext.logLength.ToString() would throw NullReferenceException.
        /// </summary>
        protected internal static readonly BitmapSiteProjectContext logLength;
    }
    
    internal sealed class BitmapStackDirectoryHelper {
        /// <summary>
        /// A sealed class can have no subclasses, so the protected half of protected internal
        /// reaches no extra code, and the field is exactly as visible as an internal one.
        /// </summary>
        protected internal static readonly BitmapStackDirectoryHelper logLength;
    }
    
    internal sealed class BitmapStackProjectContext {
        internal static readonly BitmapStackProjectContext logLength;
    }
    
    internal sealed class BitmapStreamDirectoryHelper {
        internal static readonly BitmapStreamDirectoryHelper logLength;
    }
    
    internal sealed class BitmapStreamProjectContext {
        protected internal static readonly BitmapStreamProjectContext logLength;
    }
    
    internal sealed class BitmapTableDirectoryHelper {
        internal static readonly BitmapTableDirectoryHelper logLength;
    }
    
    internal sealed class BitmapTableProjectContext {
        protected internal static readonly BitmapTableProjectContext logLength;
    }
    
    /// <summary>
    /// No constructor is declared, so C# supplies a public parameterless one. new BitmapToken()
    /// then works anywhere in the assembly, though the object has no instance fields.
    /// </summary>
    internal sealed class BitmapToken {
        protected internal static readonly BitmapToken logLength;
    }
    
    internal sealed class BitmapTokenDirectoryHelper {
        protected internal static readonly BitmapTokenDirectoryHelper logLength;
    }
    
    internal sealed class BitmapTokenProjectContext {
        internal static readonly BitmapTokenProjectContext logLength;
    }
    
    internal sealed class BitmapTreeDirectoryHelper {
        protected internal static readonly BitmapTreeDirectoryHelper logLength;
    }
    
    internal sealed class BitmapTreeProjectContext {
        internal static readonly BitmapTreeProjectContext logLength;
    }
    
    internal sealed class BitmapTypeDirectoryHelper {
        protected internal static readonly BitmapTypeDirectoryHelper logLength;
    }
    
    internal sealed class BitmapTypeProjectContext {
        internal static readonly BitmapTypeProjectContext logLength;
    }
}
