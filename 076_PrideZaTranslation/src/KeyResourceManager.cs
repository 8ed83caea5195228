using System.Globalization;
using System.Reflection;
using System.Resources;

namespace PrideZa.Translation
{
    /// <summary>
    /// The ResourceManager of the generated resource classes. Their .resx files are not in the
    /// tree, so a name whose resource set or entry is absent comes back as its own key.
    /// </summary>
    public sealed class KeyResourceManager : ResourceManager
    {
        public KeyResourceManager(string baseName, Assembly assembly) : base(baseName, assembly)
        {
        }

        public override string GetString(string name, CultureInfo culture)
        {
            try
            {
                return base.GetString(name, culture) ?? name;
            }
            catch (MissingManifestResourceException)
            {
                return name;
            }
        }

        public override object GetObject(string name, CultureInfo culture)
        {
            try
            {
                return base.GetObject(name, culture);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
    }
}
