/*
 * Declares another family of sealed internal types in PrideZa.SMember, each holding nothing but a
 * static read-only reference to its own type. None of them sets that reference, so every field
 * reads null for the life of the program. The types have no methods and no instance fields, so no
 * data flows between them. Code that uses one reaches it only through the type name and must
 * handle the null.
 */
namespace PrideZa.SMember {
    
    internal sealed class BookmarkAttributeProjectContext {
        /// <summary>
        /// Because logLength is internal, reflection treats it as non-public.
        /// typeof(BookmarkAttributeProjectContext).GetField("logLength", BindingFlags.Static |
        /// BindingFlags.NonPublic) finds it, and GetValue(null) returns null.
        /// </summary>
        internal static readonly BookmarkAttributeProjectContext logLength;
    }
    
    internal sealed class BookmarkCollectionProjectContext {
        protected internal static readonly BookmarkCollectionProjectContext logLength;
    }
    
    internal sealed class BookmarkContextProjectContext {
        protected internal static readonly BookmarkContextProjectContext logLength;
    }
    
    internal sealed class BookmarkConverterProjectContext {
        internal static readonly BookmarkConverterProjectContext logLength;
    }
    
    internal sealed class BookmarkDesignerProjectContext {
        protected internal static readonly BookmarkDesignerProjectContext logLength;
    }
    
    internal sealed class BookmarkDictionaryProjectContext {
        internal static readonly BookmarkDictionaryProjectContext logLength;
    }
    
    internal sealed class BookmarkEditorProjectContext {
        /// <summary>
        /// Because the field is read-only, the compiler rejects any assignment to
        /// BookmarkEditorProjectContext.logLength from a method other than a static constructor of
        /// this class.
        /// </summary>
        internal static readonly BookmarkEditorProjectContext logLength;
    }
    
    internal sealed class BookmarkEventArgsProjectContext {
        protected internal static readonly BookmarkEventArgsProjectContext logLength;
    }
    
    internal sealed class BookmarkFactoryProjectContext {
        internal static readonly BookmarkFactoryProjectContext logLength;
    }
    
    internal sealed class BookmarkHelperProjectContext {
        internal static readonly BookmarkHelperProjectContext logLength;
    }
    
    internal sealed class BookmarkInfoProjectContext {
        protected internal static readonly BookmarkInfoProjectContext logLength;
    }
    
    internal sealed class BookmarkInvokerProjectContext {
        internal static readonly BookmarkInvokerProjectContext logLength;
    }
    
    internal sealed class BookmarkLayoutProjectContext {
        protected internal static readonly BookmarkLayoutProjectContext logLength;
    }
    
    internal sealed class BookmarkListProjectContext {
        internal static readonly BookmarkListProjectContext logLength;
    }
    
    internal sealed class BookmarkLoaderProjectContext {
        protected internal static readonly BookmarkLoaderProjectContext logLength;
    }
    
    internal sealed class BookmarkManagerProjectContext {
        /// <summary>
        /// The protected internal fields and the internal fields in this file behave alike, because
        /// sealing removes every derived type that protected access could add.
        /// </summary>
        protected internal static readonly BookmarkManagerProjectContext logLength;
    }
    
    internal sealed class BookmarkOptionsProjectContext {
        internal static readonly BookmarkOptionsProjectContext logLength;
    }
    
    internal sealed class BookmarkProjectContext {
        /// <summary>
        /// Neither Equals nor GetHashCode is overridden, so two new BookmarkProjectContext objects
        /// compare unequal by reference. BookmarkProjectContext.logLength == null, however, is
        /// true.
        /// </summary>
        internal static readonly BookmarkProjectContext logLength;
    }
    
    internal sealed class BookmarkProviderProjectContext {
        protected internal static readonly BookmarkProviderProjectContext logLength;
    }
    
    internal sealed class BookmarkQueueProjectContext {
        protected internal static readonly BookmarkQueueProjectContext logLength;
    }
    
    internal sealed class BookmarkResolverProjectContext {
        protected internal static readonly BookmarkResolverProjectContext logLength;
    }
    
    internal sealed class BookmarkScopeProjectContext {
        internal static readonly BookmarkScopeProjectContext logLength;
    }
    
    internal sealed class BookmarkSerializerProjectContext {
        protected internal static readonly BookmarkSerializerProjectContext logLength;
    }
    
    internal sealed class BookmarkServiceProjectContext {
        protected internal static readonly BookmarkServiceProjectContext logLength;
    }
    
    internal sealed class BookmarkSetProjectContext {
        protected internal static readonly BookmarkSetProjectContext logLength;
    }
    
    internal sealed class BookmarkSettingsProjectContext {
        protected internal static readonly BookmarkSettingsProjectContext logLength;
    }
    
    internal sealed class BookmarkSiteProjectContext {
        /// <summary>
        /// The null-conditional read BookmarkSiteProjectContext.logLength?.ToString() yields null
        /// instead of throwing, so that is the form to use when this field is read.
        /// </summary>
        internal static readonly BookmarkSiteProjectContext logLength;
    }
    
    internal sealed class BookmarkStackProjectContext {
        internal static readonly BookmarkStackProjectContext logLength;
    }
    
    internal sealed class BookmarkStreamProjectContext {
        protected internal static readonly BookmarkStreamProjectContext logLength;
    }
    
    internal sealed class BookmarkTableProjectContext {
        internal static readonly BookmarkTableProjectContext logLength;
    }
    
    internal sealed class BookmarkTokenProjectContext {
        protected internal static readonly BookmarkTokenProjectContext logLength;
    }
    
    internal sealed class BookmarkTreeProjectContext {
        protected internal static readonly BookmarkTreeProjectContext logLength;
    }
    
    internal sealed class BookmarkTypeProjectContext {
        /// <summary>
        /// ToString is not overridden, so an instance created with new prints its full type name,
        /// PrideZa.SMember.BookmarkTypeProjectContext. The field itself holds no instance to print.
        /// </summary>
        protected internal static readonly BookmarkTypeProjectContext logLength;
    }
}
