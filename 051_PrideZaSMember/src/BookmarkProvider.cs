/*
 * Declares BookmarkProvider, a sealed internal type whose one static read-only field, logLength,
 * stays null.
 */
namespace PrideZa.SMember {
    
    internal sealed class BookmarkProvider {
        
        protected internal static readonly BookmarkProvider logLength;
    }
}
