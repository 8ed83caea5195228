/*
 * Holds two integer counts, Max and Available, as plain settable properties with no checks between
 * them.
 */
namespace GALVENO.ConcServicePresentation
{
    internal class ServerSettings
    {
        private int versionHeader;
        private int currentOptions;

        internal int Max { get => versionHeader; set => versionHeader = value; }
        internal int Available { get => currentOptions; set => currentOptions = value; }
    }
}
