/*
 * Declares a sealed class with a static readonly field of its own type, visible only inside this
 * assembly.
 */
namespace GALVENO.SteelServiceOne {
    sealed class ViewSettings {
        internal static readonly ViewSettings previousData;
    }
}
