/*
 * Registers or removes a Revit add-in manifest for one Revit year. The static entry points turn
 * the year into a provider whose constructor sets the manifest file name, plug-in DLL name and
 * add-in identity, then call the shared register or unregister method. Both methods first need an
 * uninstall registry entry whose display name starts with that Revit year. They then walk the
 * installed Revit products and act only on the one whose version text matches. Outcomes go back
 * through the integration object's LS/APS strings and error list, and every return value is 0.
 */
using Autodesk.RevitAddIns;
using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace SyneLin.PluginReg
{
    /// <summary>
    /// Base provider holding the default names. The year subclasses change only the plug-in DLL
    /// name in their constructors, so every other field keeps the value set here.
    /// </summary>
    internal class RegRevit
    {
        #region Fields	
        /// <summary>
        /// File name of the manifest placed in the product's all-users add-ins folder.
        /// </summary>
        protected string revitAddin;
        /// <summary>
        /// Prefix joined to the year, e.g. "Revit" + "2020" gives "Revit2020", which is compared
        /// with each installed product's version text.
        /// </summary>
        protected string revitVersion;
        /// <summary>
        /// DLL file name that is resolved next to the executing assembly and written as the
        /// manifest entry's assembly path.
        /// </summary>
        protected string revitPluginName;
        protected string revitNamespace;
        protected string revitVendorId;
        protected string revitVendorDescription;
        /// <summary>
        /// Name used both to find an existing entry in a manifest and to name a new one.
        /// </summary>
        protected string revitAddinName;
        #endregion
        #region Registry entities
        /// <summary>
        /// Path under HKLM that is scanned for the Revit installation; the two value names below
        /// are read from each of its subkeys.
        /// </summary>
        protected string MsUnistallKeyName;
        protected string InstallLocValName;
        protected string DisplayValName;
        #endregion

        internal RegRevit()
        {
            this.revitAddin = "IdeaConnection.addin";
            this.revitVersion = "Revit";
            this.revitPluginName = "PrideZa.Revit.dll";
            this.revitNamespace = "PrideZa.Revit.ConnectionAddPanel";
            this.revitVendorId = "PrideZa";
            this.revitVendorDescription = "IDEA TorneRa";
            this.revitAddinName = "IDEA TorneRa Project Manager";
            this.MsUnistallKeyName = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
            this.InstallLocValName = "InstallLocation";
            this.DisplayValName = "DisplayName";
        }

        public static int RegisterRevitDesktop(string version, LinkInstallerIntegration integration)
        {
            // GetProvider may replace an empty version with "2019", and that replaced value is
            // what RegisterRevit then searches for.
            RegRevit prov = GetProvider(ref version);
            return prov.RegisterRevit(version, integration);
        }
        public static int UnRegisterRevitDesktop(string version, LinkInstallerIntegration integration)
        {
            RegRevit prov = GetProvider(ref version);
            return prov.UnRegisterRevit(version, integration);
        }

        /// <summary>
        /// A blank or whitespace version becomes "2019". A year outside 2019 to 2022 keeps the base
        /// instance, so it registers the generic "PrideZa.Revit.dll" while still searching for that
        /// year.
        /// </summary>
        static RegRevit GetProvider(ref string version)
        {
            if (string.IsNullOrWhiteSpace(version))
            {
                version = "2019";
            }
            RegRevit prov = new RegRevit();
            switch (version)
            {
                case "2019":
                    prov = new RegRevit2019();
                    break;
                case "2020":
                    prov = new RegRevit2020();
                    break;
                case "2021":
                    prov = new RegRevit2021();
                    break;
                case "2022":
                    prov = new RegRevit2022();
                    break;
            }
            return prov;
        }

        internal int RegisterRevit(string version, LinkInstallerIntegration integration)
        {
            //https://help.autodesk.com/view/RVT/2019/ENU/?guid=Revit_API_Revit_API_Developers_Guide_Introduction_Add_In_Integration_Registering_External_Applications_Using_an_Add_In_Manifest_html#Add_In_Integration_Registering_External_Applications_Using_an_Add_In_Manifest_GUID-3E3566DD-BA1B-47CD-994C-4CE852184962

            integration.ReturnLS = @"{""Key"": ""LS"", ""Value"": 0}";
            // Both status strings start at 0, so any early return leaves them at 0. APS becomes 1
            // only after the registry check passes, and LS becomes 1 only in the check path of
            // SetManifest.
            integration.ReturnAPS = @"{""Key"": ""APS"", ""Value"": 0}";

            //FIND ACAD INSTALLATION
            string acadInsatallLoc = string.Empty;
            // Only a Revit entry of the same year counts: an AutoCAD of that year is no Revit.
            using (RegistryKey unistallKey = Registry.LocalMachine.OpenSubKey(MsUnistallKeyName, false))
            {
                string[] subKeyNames = unistallKey.GetSubKeyNames();

                if (string.IsNullOrEmpty(acadInsatallLoc))
                {
                    // Anchored, case-insensitive prefix: for version "2020", both "Autodesk Revit
                    // 2020" and "Autodesk Revit 2020.2" match.
                    Regex revitRgx = new Regex("^Autodesk Revit " + version, RegexOptions.IgnoreCase);
                    acadInsatallLoc = FindAppInRegistry(acadInsatallLoc, unistallKey, revitRgx, subKeyNames);
                }
            }
            // Only the presence of an install location is tested; the path itself is not used
            // afterwards.
            if (string.IsNullOrEmpty(acadInsatallLoc))
            {
                string error = string.Format("Revit {0} was not found in registry {1}", version, MsUnistallKeyName);
                integration.Errors.Add(error);
                Console.Error.WriteLine(error);
                return 0;
            }

            integration.ReturnAPS = @"{""Key"": ""APS"", ""Value"": 1}";
            foreach (RevitProduct product in RevitProductUtility.GetAllInstalledRevitProducts())
            {
                // Products of other years are skipped; if none matches, the loop ends and nothing
                // is written.
                if (product.Version.ToString() != revitVersion + version)
                {
                    continue;
                }

                string addinsPath = Path.Combine(product.AllUsersAddInFolder, revitAddin);

                // Outside check mode an existing manifest is removed first, so the File.Exists
                // branch below is reached only in check mode, and a fresh manifest is written
                // otherwise.
                if (File.Exists(addinsPath) && !integration.IsCheckLS)
                {
                    File.Delete(addinsPath);
                }

                RevitAddInManifest manifest = null;
                if (File.Exists(addinsPath))
                {
                    // In check mode with an existing file, SetManifest only sets LS and returns,
                    // and the file is then saved back.
                    manifest = AddInManifestUtility.GetRevitAddInManifest(addinsPath);
                    SetManifest(manifest, integration);
                    manifest.Save();
                    return 0;
                }

                // In check mode with no manifest file, LS is reported as 0 and nothing is created.
                if (integration.IsCheckLS)
                {
                    integration.ReturnLS = @"{""Key"": ""LS"", ""Value"": 0}";
                    return 0;
                }
                // Only the first matching product is handled, because every path below returns.
                manifest = new RevitAddInManifest();
                SetManifest(manifest, integration);
                manifest.SaveAs(addinsPath);
                return 0;
            }
            return 0;
        }

        internal int UnRegisterRevit(string version, LinkInstallerIntegration integration)
        {
            integration.ReturnLS = @"{""Key"": ""LS"", ""Value"": 0}";
            integration.ReturnAPS = @"{""Key"": ""APS"", ""Value"": 0}";

            //FIND ACAD INSTALLATION
            string acadInsatallLoc = string.Empty;
            using (RegistryKey unistallKey = Registry.LocalMachine.OpenSubKey(MsUnistallKeyName, false))
            {
                string[] subKeyNames = unistallKey.GetSubKeyNames();

                if (string.IsNullOrEmpty(acadInsatallLoc))
                {
                    Regex revitRgx = new Regex("^Autodesk Revit " + version, RegexOptions.IgnoreCase);
                    acadInsatallLoc = FindAppInRegistry(acadInsatallLoc, unistallKey, revitRgx, subKeyNames);
                }
            }
            if (string.IsNullOrEmpty(acadInsatallLoc))
            {
                string error = string.Format("Revit {0} was not found in registry {1}", version, MsUnistallKeyName);
                integration.Errors.Add(error);
                Console.Error.WriteLine(error);
                return 0;
            }

            integration.ReturnAPS = @"{""Key"": ""APS"", ""Value"": 1}";

            foreach (RevitProduct product in RevitProductUtility.GetAllInstalledRevitProducts())
            {
                if (product.Version.ToString() != revitVersion + version)
                {
                    continue;
                }

                // Deletes the whole manifest file, including any other entries it holds.
                string addinsPath = Path.Combine(product.AllUsersAddInFolder, revitAddin);

                if (File.Exists(addinsPath))
                {
                    File.Delete(addinsPath);
                }
            }
            return 0;
        }

        void SetManifest(RevitAddInManifest manifest, LinkInstallerIntegration integration)
        {
            // The plug-in DLL is expected in the same directory as the running assembly.
            string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
            string dir = Path.GetDirectoryName(location);
            string notifierLoc = Path.Combine(dir, revitPluginName);

            RevitAddInApplication cadApp = null;
            // There is no break, so when names are duplicated the last matching entry wins.
            for (int iAddin = 0; iAddin < manifest.AddInApplications.Count; iAddin++)
            {
                if (manifest.AddInApplications[iAddin].Name == revitAddinName)
                {
                    cadApp = manifest.AddInApplications[iAddin];
                }
            }
            if (cadApp == null)
            {
                if (integration.IsCheckLS)
                {
                    integration.ReturnLS = @"{""Key"": ""LS"", ""Value"": 0}";
                    return;
                }
                // A new GUID is generated each time the entry is created, so a recreated manifest
                // does not keep an earlier client id.
                cadApp = new RevitAddInApplication(revitAddinName, notifierLoc, Guid.NewGuid(), revitNamespace, revitVendorId);
                manifest.AddInApplications.Add(cadApp);
            }
            else
            {
                if (integration.IsCheckLS)
                {
                    // Check mode reports LS 1 only when the entry already points at the DLL beside
                    // the running assembly; nothing is modified.
                    if (cadApp.Assembly != notifierLoc)
                    {
                        integration.ReturnLS = @"{""Key"": ""LS"", ""Value"": 0}";
                        return;
                    }
                    integration.ReturnLS = @"{""Key"": ""LS"", ""Value"": 1}";
                    return;
                }
                // Rewrites the existing entry so it follows the current location and identity.
                cadApp.Name = revitAddinName;
                cadApp.Assembly = notifierLoc;
                cadApp.FullClassName = revitNamespace;
                cadApp.VendorId = revitVendorId;
            }
            // Reached only in write mode, for both new and existing entries.
            cadApp.VendorDescription = revitVendorDescription;
        }

        /// <summary>
        /// Returns the install location of the first subkey whose display name matches and whose
        /// InstallLocation is non-empty. A match with an empty location keeps the scan going, and
        /// with no match the incoming value is returned.
        /// </summary>
        string FindAppInRegistry(string acadInsatallLoc, RegistryKey unistallKey, Regex positiveRgx, string[] unistallSubKeysNames)
        {
            foreach (string keyName in unistallSubKeysNames)
            {
                using (RegistryKey acadRegKey = unistallKey.OpenSubKey(keyName, false))
                {
                    string appName = (string)acadRegKey.GetValue(DisplayValName, string.Empty);
                    if (!string.IsNullOrEmpty(appName) && positiveRgx.IsMatch(appName))
                    {
                        acadInsatallLoc = (string)acadRegKey.GetValue(InstallLocValName, string.Empty);
                        if (!string.IsNullOrEmpty(acadInsatallLoc))
                        {
                            break;
                        }
                    }
                }
            }
            return acadInsatallLoc;
        }


    }


    /// <summary>
    /// Year subclasses change only the DLL name, e.g. 2019 registers PrideZa.Revit2019.dll under
    /// the base manifest file name.
    /// </summary>
    internal class RegRevit2019 : RegRevit
    {
        internal RegRevit2019()
        {
            this.revitPluginName = "PrideZa.Revit2019.dll";
        }
    }

    internal class RegRevit2020 : RegRevit
    {
        internal RegRevit2020()
        {
            this.revitPluginName = "PrideZa.Revit2020.dll";
        }
    }
    
    internal class RegRevit2021 : RegRevit
    {
        internal RegRevit2021()
        {
            this.revitPluginName = "PrideZa.Revit2021.dll";
        }
    }
    

    internal class RegRevit2022 : RegRevit
    {
        internal RegRevit2022()
        {
            this.revitPluginName = "PrideZa.Revit2022.dll";
        }
    }
}
