/*
 * Declares a sealed class whose only member is a static field of its own type.
 */
namespace GALVENO.ConcServicePresentation
{
    internal sealed class Image
    {
        protected internal static readonly Image lastGenerator;
    }
}
