/*
 * Declares a sealed class holding a static readonly reference to its own type, which is never
 * assigned and so stays null.
 */
namespace GALVENO.SteelServiceOne {
    sealed class VectorProvider {
        protected internal static readonly VectorProvider previousData;
    }
}
