/*
 * Declares a marker type that exposes one shared, read-only Empty instance.
 */
namespace App.Instances {
    internal sealed class Marker {
        internal static readonly Marker Empty;
    }
}
