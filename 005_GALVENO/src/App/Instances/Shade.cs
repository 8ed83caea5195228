/*
 * Declares a shade type that exposes one shared, read-only Default instance.
 */
namespace App.Instances {
    internal sealed class Shade {
        protected internal static readonly Shade Default;
    }
}
