/*
 * Declares a palette type that exposes shared, read-only Default and Empty instances.
 */
namespace App.Instances {
    internal sealed class Palette {
        protected internal static readonly Palette Default;
        internal static readonly Palette Empty;
    }
}
