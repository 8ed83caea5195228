/*
 * Declares a sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.PrestressUI
{
    internal sealed class DomainService
    {
        protected internal static readonly DomainService outputMap;
    }
}
