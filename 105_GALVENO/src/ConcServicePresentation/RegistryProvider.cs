/*
 * Holds a username and password pair as plain settable properties, with no validation or other
 * behavior.
 */
namespace GALVENO.ConcServicePresentation
{
    internal class RegistryProvider
    {
        private string versionHeader;
        private string currentOptions;

        internal string Password { get => versionHeader; set => versionHeader = value; }
        internal string Username { get => currentOptions; set => currentOptions = value; }
    }
}
