/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class PartitionConverter
    {
        protected internal static readonly PartitionConverter idDisposed;
    }
}
