/*
 * Sealed class holding one static readonly self-typed field, left null.
 */
namespace GALVENO.PrestressUI
{
    internal sealed class TemplateType
    {
        protected internal static readonly TemplateType lastContainer;
    }
}
