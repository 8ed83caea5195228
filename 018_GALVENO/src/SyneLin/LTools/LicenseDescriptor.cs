/*
 * Returns fixed values whatever license is in use: an empty license description and -1 for
 * remaining days.
 */
namespace SyneLin.LTools
{
    internal static class LicenseDescriptor
    {
        /// <summary>
        /// Retrieves the license description.
        /// </summary>
        internal static string GetLicenseDescription()
        {
            return string.Empty;
        }

        internal static int GetRemainigDays()
        {
            return -1;
        }
    }
}
