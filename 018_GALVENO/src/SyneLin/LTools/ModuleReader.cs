/*
 * Returns an empty string as the configuration file path.
 */
namespace SyneLin.LTools
{

    internal static class ModuleReader
    {
        internal static string GetConfigFilePath()
        {
            return string.Empty;
        }
    }
}
