// Stand-in for Telerik UI for WPF: the controls' texts, read from the resource manager and culture it is given.
using System.Globalization;
using System.Resources;

namespace Telerik.Windows.Controls
{
    public class LocalizationManager
    {
        private static LocalizationManager manager = new LocalizationManager();

        public static LocalizationManager Manager
        {
            get => manager;
            set => manager = value ?? new LocalizationManager();
        }

        /// <summary>Whether the satellite assemblies' strings are merged in; 075's App turns it off.</summary>
        public static bool AllowMergingSatelliteAssemblies { get; set; }

        public CultureInfo Culture { get; set; }

        public ResourceManager ResourceManager { get; set; }
    }
}
