/*
 * Declares a sealed internal type whose only member is a null static field.
 */
namespace GALVENO.Prestress.TendonDesignerProject
{
    internal sealed class ActionFactory
    {
        protected internal static readonly ActionFactory reasonID = null;
    }
}
