using System.Globalization;
using System.Resources;

namespace Singletons
{
    /// <summary>
    /// Holder of 124's Resources piece (Resources.10): the resource manager's string look-up of a
    /// key in a culture.
    /// </summary>
    internal static class SingletonHolder236
    {
        internal static string GetString(ResourceManager resourceManager, string key, CultureInfo culture)
        {
            return resourceManager.GetString(key, culture);
        }
    }
}
