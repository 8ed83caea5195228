/*
 * A single static method, SplitPath, always returns an empty string.
 */
namespace GALVENO.PrestressUI
{
    internal static class ClientConverter
    {
        internal static string SplitPath()
        {
            return string.Empty;
        }
    }
}
