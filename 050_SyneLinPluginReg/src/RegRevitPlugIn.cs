/*
 * Variant of the Revit registration for a separate plug-in. Its constructor replaces every base
 * default, and its own static entry points turn the year into a subclass before reusing the
 * inherited register and unregister logic unchanged. Only the year subclasses use a manifest file
 * name that differs from the base provider's.
 */
using Autodesk.RevitAddIns;
using Microsoft.Win32;

namespace SyneLin.PluginReg
{
    internal class RegRevitPlugIn : RegRevit
    {
        internal RegRevitPlugIn()
        {
            // Keeps the base manifest file name; only unmatched years use this value, since each
            // year subclass replaces it.
            this.revitAddin = "IdeaConnection.addin";
            this.revitVersion = "Revit";
            this.revitPluginName = "PrideZa.RevitPlugin.dll";
            this.revitNamespace = "PrideZa.Revit.ConnectionAddPanel";
            // Vendor id and add-in name differ from the base values, so SetManifest looks up and
            // writes a different entry.
            this.revitVendorId = "PellaVel";
            this.revitVendorDescription = "IDEA TorneRa";
            this.revitAddinName = "IDEA TorneRa Plugin";
            this.MsUnistallKeyName = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
            this.InstallLocValName = "InstallLocation";
            this.DisplayValName = "DisplayName";
        }
        public static int RegisterRevitDPlugIn(string version, LinkInstallerIntegration integration)
        {
            RegRevitPlugIn prov = GetPluginProvider(ref version);
            return prov.RegisterRevit(version, integration);

        }
        public static int UnRegisterRevitDPlugIn(string version, LinkInstallerIntegration integration)
        {
            RegRevitPlugIn prov = GetPluginProvider(ref version);
            return prov.UnRegisterRevit(version, integration);

        }
        /// <summary>
        /// Same fallback as the base provider: a blank version becomes "2019", and unknown years
        /// keep this generic instance.
        /// </summary>
        static RegRevitPlugIn GetPluginProvider(ref string version)
        {
            if (string.IsNullOrWhiteSpace(version))
            {
                version = "2019";
            }
            RegRevitPlugIn prov = new RegRevitPlugIn();
            switch (version)
            {
                case "2019":
                    prov = new RegRevitPlugIn2019();
                    break;
                case "2020":
                    prov = new RegRevitPlugIn2020();
                    break;
                case "2021":
                    prov = new RegRevitPlugIn2021();
                    break;
                case "2022":
                    prov = new RegRevitPlugIn2022();
                    break;
            }
            return prov;
        }

    }

    internal class RegRevitPlugIn2019 : RegRevitPlugIn
    {
        internal RegRevitPlugIn2019()
        {
            // Each year writes to its own manifest file name rather than the one shared with the
            // base provider.
            this.revitAddin = "IdeaConnectionPlugin.addin";
            this.revitPluginName = "PrideZa.RevitPlugin2019.dll";
        }
    }
    internal class RegRevitPlugIn2020 : RegRevitPlugIn
    {
        internal RegRevitPlugIn2020()
        {
            this.revitAddin = "IdeaConnectionPlugin.addin";
            this.revitPluginName = "PrideZa.RevitPlugin2020.dll";
        }
    }
    internal class RegRevitPlugIn2021 : RegRevitPlugIn
    {
        internal RegRevitPlugIn2021()
        {
            this.revitAddin = "IdeaConnectionPlugin.addin";
            this.revitPluginName = "PrideZa.RevitPlugin2021.dll";
        }
    }
    internal class RegRevitPlugIn2022 : RegRevitPlugIn
    {
        internal RegRevitPlugIn2022()
        {
            this.revitAddin = "IdeaConnectionPlugin.addin";
            this.revitPluginName = "PrideZa.RevitPlugin2022.dll";
        }
    }
}
