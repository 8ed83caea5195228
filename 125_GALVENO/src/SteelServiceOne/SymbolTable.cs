/*
 * Declares a sealed class whose only member is a static readonly field of its own type, which
 * nothing assigns, so it stays null.
 */
namespace GALVENO.SteelServiceOne {
    sealed class SymbolTable {
        internal static readonly SymbolTable previousData;
    }
}
