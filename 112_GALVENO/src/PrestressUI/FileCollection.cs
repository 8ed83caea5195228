/*
 * Declares a sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.PrestressUI
{
    internal sealed class FileCollection
    {
        protected internal static readonly FileCollection outputMap;
    }
}
