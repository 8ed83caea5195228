/*
 * Declares a sealed class with one static field of its own type; since nothing can derive from it,
 * the field is reachable only inside this assembly.
 */
namespace GALVENO.SteelServiceOne {
    sealed class TreeNodeStream {
        protected internal static readonly TreeNodeStream previousData;
    }
}
