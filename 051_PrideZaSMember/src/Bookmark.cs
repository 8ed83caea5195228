/*
 * Declares more sealed internal types whose only member is a static read-only field of the
 * declaring type; no field is given a value, so each is null. Each field belongs to its own type,
 * so BookmarkListDirectoryHelper.logLength and BookmarkSetDirectoryHelper.logLength are separate
 * slots that must be reached through the type name. No static constructor runs code, so reading
 * the fields in any order gives the same result.
 */
namespace PrideZa.SMember {
    
    internal sealed class BookmarkAttributeDirectoryHelper {
        protected internal static readonly BookmarkAttributeDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkContextDirectoryHelper {
        protected internal static readonly BookmarkContextDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkConverterDirectoryHelper {
        /// <summary>
        /// This field is declared internal where its neighbours use protected internal; since the
        /// class is sealed, both modifiers give the same access.
        /// </summary>
        internal static readonly BookmarkConverterDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkDesignerDirectoryHelper {
        protected internal static readonly BookmarkDesignerDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkDirectoryHelper {
        /// <summary>
        /// Adding an initializer such as = new BookmarkDirectoryHelper() here would give logLength
        /// one shared instance, created when the type is initialized. Because the default
        /// constructor does nothing, that initialization could not recurse.
        /// </summary>
        protected internal static readonly BookmarkDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkEditorDirectoryHelper {
        internal static readonly BookmarkEditorDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkHelperDirectoryHelper {
        protected internal static readonly BookmarkHelperDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkLayoutDirectoryHelper {
        protected internal static readonly BookmarkLayoutDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkListDirectoryHelper {
        internal static readonly BookmarkListDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkManagerDirectoryHelper {
        internal static readonly BookmarkManagerDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkOptionsDirectoryHelper {
        protected internal static readonly BookmarkOptionsDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkProviderDirectoryHelper {
        protected internal static readonly BookmarkProviderDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkResolverDirectoryHelper {
        protected internal static readonly BookmarkResolverDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkSerializerDirectoryHelper {
        protected internal static readonly BookmarkSerializerDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkServiceDirectoryHelper {
        /// <summary>
        /// Statics are per type, not per object: every BookmarkServiceDirectoryHelper created with
        /// new shares this one logLength, and each of them reads it as null.
        /// </summary>
        internal static readonly BookmarkServiceDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkSetDirectoryHelper {
        internal static readonly BookmarkSetDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkSiteDirectoryHelper {
        protected internal static readonly BookmarkSiteDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkStackDirectoryHelper {
        internal static readonly BookmarkStackDirectoryHelper logLength;
    }
    
    internal sealed class BookmarkTypeDirectoryHelper {
        /// <summary>
        /// A type test on the field fails: BookmarkTypeDirectoryHelper.logLength is
        /// BookmarkTypeDirectoryHelper evaluates to false because the stored value is null.
        /// </summary>
        protected internal static readonly BookmarkTypeDirectoryHelper logLength;
    }
}
