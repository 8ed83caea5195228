using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace SyneLin.PluginReg
{
    /// <summary>
    /// Constains all methods used for registering the plugin in AS registry
    /// </summary>
    internal static class RegAutodeskAS
    {
        /// <summary>
        /// Plugin file name
        /// </summary>
        static readonly string asPluginName = "SyneLin.AdvanceSteel.dll";
        /// <summary>
        /// Uninstall regystry key name
        /// </summary>
        static readonly string MsUnistallKeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        /// <summary>
        /// Addin registry key name format
        /// </summary>
        static readonly string netAddinKeyNameFormat = @"SOFTWARE\Autodesk\AdvanceSteel\{0}\NETAddins";
        /// <summary>
        /// Plugin registry key name 
        /// </summary>
        static readonly string ideaPluginKeyName = "IdeaPlugin";
        /// <summary>
        /// DisplayName value name
        /// </summary>
        static readonly string DisplayValName = "DisplayName";
        /// <summary>
        /// InstallLocation value name
        /// </summary>
        static readonly string InstallLocValName = "InstallLocation";
        /// <summary>
        /// List of executable file names
        /// </summary>
        static readonly string[] IdeaLicenceExe = new string[] { "Ekag20nt.exe", "Nkag20.exe", "hasp_windows_x64_108213.dll", "apidsp_windows_x64.dll", "hasp_net_windows.dll" };
        /// <summary>
        /// BinPath value name for AS2017
        /// </summary>
        static readonly string BinPathValName = "BinPath";

        /// <summary>
        /// Placeholder of the assembly path in the config file template
        /// </summary>
        private const string ideaAssemlyId = @"###IdeaConAddonPath###";
        /// <summary>
        /// 2017-2020 config resource path
        /// </summary>
        private const string As2017ConfigXXXResName = "SyneLin.PluginReg.AS_IdeaCon_Addon2017.xml";

        /// <summary>
        /// Register AS environnment. For each year used different mechanism for registration.
        /// </summary>
        /// <param name="version">Advance steel version</param>
        /// <param name="integration">AS integration</param>
        /// <returns>Returns 1 if success</returns>
        internal static int RegisterAS(string version, LinkInstallerIntegration integration)
        {
            string currentPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string acadInsatallLoc = string.Empty;

            // return default values = not installed                                                            
            integration.ReturnLS = "{\"Key\": \"LS\", \"Value\": 0}";
            integration.ReturnAPS = "{\"Key\": \"APS\", \"Value\": 0}";

            // "Plugin2019" and "2019B" both reduce to "2019" here, so every variant of a year is
            // looked up under the same uninstall display name, while the dispatch below still uses
            // the full version string.
            string ver = version.Replace("Plugin", "");
            ver = ver.Replace("B", "");
            // try to find AS registry folder
            using (RegistryKey msUnistallKey = Registry.LocalMachine.OpenSubKey(MsUnistallKeyName, false))
            {
                string[] subKeyNames = msUnistallKey.GetSubKeyNames();
                // The pattern is anchored only at the start, so "2019" also matches display names
                // that carry more text after the year. A version such as "2016" is appended
                // unescaped, which is harmless while versions hold only letters and digits.
                Regex rgxPositive = new Regex(@"^Autodesk AutoCAD " + ver, RegexOptions.IgnoreCase);
                // The AutoCAD-based display name is tried first. The Advance Steel display name is
                // tried only when no AutoCAD entry for this year has a non-empty install location.
                acadInsatallLoc = FindAppInRegistry(acadInsatallLoc, msUnistallKey, rgxPositive, subKeyNames);

                if (string.IsNullOrEmpty(acadInsatallLoc))
                {
                    rgxPositive = new Regex(@"^Autodesk Advance Steel " + ver, RegexOptions.IgnoreCase);
                    acadInsatallLoc = FindAppInRegistry(acadInsatallLoc, msUnistallKey, rgxPositive, subKeyNames);
                }
            }

            if (string.IsNullOrEmpty(acadInsatallLoc))
            {
                string msg = string.Format("AdvanceSteel {0} was not found in registry {1}", ver, MsUnistallKeyName);
                integration.Errors.Add(msg);
                Console.Error.WriteLine(msg);
                return 0;
            }

            // From here APS reports 1, meaning the product was found, even if the version-specific
            // registration below later fails or the version is not recognised.
            integration.ReturnAPS = "{\"Key\": \"APS\", \"Value\": 1}";

            // copy license protection files
            foreach (string ideaExeName in IdeaLicenceExe)
            {
                // find this file in the folder where installer is
                string exePath = Path.Combine(currentPath, ideaExeName);
                if (!File.Exists(exePath))
                {
                    Console.WriteLine(string.Format("ERROR: Can not find file '{0}'", exePath));
                    continue;
                }

                try
                {
                    string pathNew = Path.Combine(acadInsatallLoc, ideaExeName);
                    // Overwrite is on, so a rerun replaces older copies. A file locked by a
                    // running product throws and is only logged.
                    File.Copy(exePath, pathNew, true);
                }
                catch (System.Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
            }

            // The comparisons are exact and case-sensitive. Any other string, such as "2023" or
            // "plugin2019", falls through to the final "not installed" message and returns 0,
            // after the protection files have already been copied.
            if (version.Equals("2016"))
            {
                return RegisterAS2016(version, integration, currentPath);
            }
            else if (version.Equals("2017"))
            {
                return RegisterAS2017(version, integration);
            }
            else if (version.Equals("2018"))
            {
                return RegisterAS2018(version, integration);
            }
            else if (version.Equals("2019") || version.Equals("2019B"))
            {
                return RegisterAS2019(version, integration);
            }
            else if (version.Equals("2020"))
            {
                return RegisterAS2020(version, integration);
            }
            else if (version.Equals("2021"))
            {
                return RegisterAS2021(version, integration);
            }
            else if (version.Equals("2022"))
            {
                return RegisterAS2022(version, integration);
            }
            else if (version.Equals("Plugin2019"))
            {
                return RegisterASPlugin2019(version, integration);
            }
            else if (version.Equals("Plugin2020"))
            {
                return RegisterASPlugin2020(version, integration);
            }
            else if (version.Equals("Plugin2021"))
            {
                return RegisterASPlugin2021(version, integration);
            }
            else if (version.Equals("Plugin2022"))
            {
                return RegisterASPlugin2022(version, integration);
            }

            // This is reached only when the version string matched none of the branches above.
            Console.Error.WriteLine(string.Format("AdvanceSteel {0} is not installed on this PC", version));
            return 0;
        }

        /// <summary>
        /// UnRegister AS environnment based on version. Each Advance steel version could have different directory setup.
        /// </summary>
        /// <param name="version">Advance steel version</param>
        /// <param name="integration">AS integration</param>
        /// <returns>Returns 1 if success</returns>
        internal static int UnRegisterAS(string version, LinkInstallerIntegration integration)
        {
            string currentPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string acadInsatallLoc = string.Empty;

            // return default values = not installed
            integration.ReturnLS = "{\"Key\": \"LS\", \"Value\": 0}";
            integration.ReturnAPS = "{\"Key\": \"APS\", \"Value\": 0}";

            // The same normalisation and product lookup as in RegisterAS, so unregistering fails
            // with the same message when the product is absent.
            string ver = version.Replace("Plugin", "");
            ver = ver.Replace("B", "");
            // try to find AS registry folder
            using (RegistryKey msUnistallKey = Registry.LocalMachine.OpenSubKey(MsUnistallKeyName, false))
            {
                string[] subKeyNames = msUnistallKey.GetSubKeyNames();
                Regex rgxPositive = new Regex(@"^Autodesk AutoCAD " + ver, RegexOptions.IgnoreCase);
                acadInsatallLoc = FindAppInRegistry(acadInsatallLoc, msUnistallKey, rgxPositive, subKeyNames);

                if (string.IsNullOrEmpty(acadInsatallLoc))
                {
                    rgxPositive = new Regex(@"^Autodesk Advance Steel " + ver, RegexOptions.IgnoreCase);
                    acadInsatallLoc = FindAppInRegistry(acadInsatallLoc, msUnistallKey, rgxPositive, subKeyNames);
                }
            }

            if (string.IsNullOrEmpty(acadInsatallLoc))
            {
                string msg = string.Format("AdvanceSteel {0} was not found in registry {1}", ver, MsUnistallKeyName);
                integration.Errors.Add(msg);
                Console.Error.WriteLine(msg);
                return 0;
            }

            // No licence protection files are removed on unregistration; only the addon xml is
            // deleted further down.
            integration.ReturnAPS = "{\"Key\": \"APS\", \"Value\": 1}";

            if (version.Equals("2016"))
            {
                // 2016's link is the IdeaPlugin key that RegisterAS2016 writes under NETAddins.
                using (RegistryKey asNetAddIn = Registry.LocalMachine.OpenSubKey(string.Format(netAddinKeyNameFormat, version), true))
                    asNetAddIn?.DeleteSubKeyTree(ideaPluginKeyName, false);
                return UnRegisterASPlugin(version, integration, string.Format(netAddonKeyNameFormat, version));
            }
            else if (version.Equals("2017"))
            {
                return UnRegisterASPlugin(version, integration, string.Format(netAddonKeyNameFormat, version));
            }
            else if (version.Equals("2018"))
            {
                return UnRegisterASPlugin(version, integration, netAddonKeyNameFormat2018);
            }
            else if (version.Equals("2019") || version.Equals("2019B"))
            {
                return UnRegisterASPlugin(version, integration, netAddonKeyNameFormat2019);
            }
            else if (version.Equals("2020"))
            {
                return UnRegisterASPlugin(version, integration, netAddonKeyNameFormat2020);
            }
            else if (version.Equals("2021"))
            {
                return UnRegisterASPlugin(version, integration, netAddonKeyNameFormat2021);
            }
            else if (version.Equals("2022"))
            {
                return UnRegisterASPlugin(version, integration, netAddonKeyNameFormat2022);
            }
            else if (version.Equals("Plugin2019"))
            {
                // The plugin variants use a separate xml file name, so removing one variant leaves
                // the other variant's file in the same Addons folder.
                return UnRegisterASPlugin(version, integration, netAddonKeyNameFormatPlugin2019, addonPluginName);
            }
            else if (version.Equals("Plugin2020"))
            {
                return UnRegisterASPlugin(version, integration, netAddonKeyNameFormatPlugin2020, addonPluginName);
            }
            else if (version.Equals("Plugin2021"))
            {
                return UnRegisterASPlugin(version, integration, netAddonKeyNameFormatPlugin2021, addonPluginName);
            }
            else if (version.Equals("Plugin2022"))
            {
                return UnRegisterASPlugin(version, integration, netAddonKeyNameFormatPlugin2022, addonPluginName);
            }

            Console.Error.WriteLine(string.Format("AdvanceSteel {0} is not installed on this PC", version));
            return 0;
        }

        /// <summary>
        /// Remove AS plugin registry key and files. Located in addon folder.
        /// </summary>
        /// <param name="version">AS version</param>
        /// <param name="integration">AS unregisteration integratino</param>
        /// <param name="netAddonKeyName">Addin name</param>
        /// <param name="addonXmlName">Addin xml file name</param>
        /// <returns>Returns 1 if succces</returns>
        private static int UnRegisterASPlugin(string version, LinkInstallerIntegration integration, string netAddonKeyName, string addonXmlName = "PrideZaAddons.xml")
        {
            // The key is opened read-only, and only its BinPath value is used to find the Addons
            // folder.
            using (RegistryKey addonKey = Registry.LocalMachine.OpenSubKey(netAddonKeyName, false))
            {
                if (addonKey != null)
                {
                    var asBinPath = (string)addonKey.GetValue(BinPathValName, string.Empty);
                    // A missing BinPath value comes back as an empty string, which then fails the
                    // directory check in RemoveAddonSetting.
                    return RemoveAddonSetting(version, asBinPath, integration, addonXmlName);
                }
            }

            Console.Error.WriteLine(string.Format("AdvanceSteel {0} is not installed on this PC", version));
            return 0;
        }

        /// <summary>
        /// Remove AS plugin addon xml file from AS2018-2020 folder.
        /// </summary>
        /// <param name="version">AS version</param>
        /// <param name="asBinPath">AS software install path</param>
        /// <param name="integration">AS unregisteration integratino</param>
        /// <param name="addonXmlName">Addon xml file name</param>
        /// <returns>1 = OK, 0 = Error</returns>
        private static int RemoveAddonSetting(string version, string asBinPath, LinkInstallerIntegration integration, string addonXmlName = "PrideZaAddons.xml")
        {
            // An empty or stale BinPath ends here, and APS is reset to 0 even though the product
            // was found in the uninstall list.
            if (!Directory.Exists(asBinPath))
            {
                integration.ReturnAPS = integration.ReturnAPS = "{\"Key\": \"APS\", \"Value\": 0}";
                string msg = string.Format("Directory '{0}' doesn't exists om this PC.", asBinPath);
                integration.Errors.Add(msg);
                Console.Error.WriteLine(msg);
                return 0;
            }

            Assembly asemly = Assembly.GetExecutingAssembly();
            //test if dll exist
            string asDllPath = Path.Combine(Path.GetDirectoryName(asemly.Location), string.Format("PrideZa.AdvanceSteel{0}.dll", version));
            {
                // The SyneLin-named dll is preferred when both names exist, and the PrideZa name
                // is used only as the fallback.
                asDllPath = Path.Combine(Path.GetDirectoryName(asemly.Location), string.Format("SyneLin.AdvanceSteel{0}.dll", version));
                if (!File.Exists(asDllPath))
                {
                    asDllPath = Path.Combine(Path.GetDirectoryName(asemly.Location), string.Format("PrideZa.AdvanceSteel{0}.dll", version));
                    if (!File.Exists(asDllPath))
                    {
                        Console.Error.WriteLine(string.Format("File '{0}' doesn't exists om this PC.", asDllPath));
                        return 0;
                    }
                }
            }

            var addonFoldePath = Path.Combine(asBinPath, "Addons");
            var addonFilePath = Path.Combine(addonFoldePath, addonXmlName);

            // A missing xml file is not treated as an error, and LS stays 0 in that case.
            if (File.Exists(addonFilePath))
            {
                File.Delete(addonFilePath);
                Console.WriteLine(string.Format("Idea plugin for Advance Steel {0} was unregistered.", version));
                integration.ReturnLS = "{\"Key\": \"LS\", \"Value\": 1}";
            }

            // Every path through this method returns 0. Success shows only through ReturnLS being
            // set to 1.
            return 0;
        }

        /// <summary>
        /// Returns the InstallLocation of the first uninstall entry whose DisplayName matches and
        /// whose location is non-empty. If no entry qualifies, it returns the location of the last
        /// matching entry tried, which is empty, or else the value passed in. Subkey order follows
        /// GetSubKeyNames, so when several products match, the first one listed wins.
        /// </summary>
        private static string FindAppInRegistry(string acadInsatallLoc, RegistryKey unistallKey, Regex positiveRgx, string[] unistallSubKeysNames)
        {
            foreach (string subkeyName in unistallSubKeysNames)
            {
                // Subkeys that cannot be opened return null and would throw on the next line.
                using (RegistryKey subkey = unistallKey.OpenSubKey(subkeyName, false))
                {
                    string appName = (string)subkey.GetValue(DisplayValName, string.Empty);
                    if (!string.IsNullOrEmpty(appName) && positiveRgx.IsMatch(appName))
                    {
                        // A matching entry with an empty location does not stop the search, so a later
                        // entry with the same prefix can still supply a path.
                        acadInsatallLoc = (string)subkey.GetValue(InstallLocValName, string.Empty);
                        if (!string.IsNullOrEmpty(acadInsatallLoc))
                            break;
                    }
                }
            }
            return acadInsatallLoc;
        }

        /// <summary>
        /// Registering plugin assemnly of AS - reader one-by-one folder
        /// </summary>
        /// <param name="version">Advance steel version</param>
        /// <param name="registryKey">Addin registry key</param>
        /// <param name="integration">Integration</param>
        /// <returns>1 = OK, 0 = Error</returns>
        private static int RegisterASVersion(string version, string registryKey, LinkInstallerIntegration integration)
        {
            string asBinPath = string.Empty;
            using (RegistryKey addonKey = Registry.LocalMachine.OpenSubKey(registryKey, false))
            {
                if (addonKey != null)
                {
                    asBinPath = (string)addonKey.GetValue(BinPathValName, string.Empty);
                    // Every non-plugin version from 2018 on writes the same "PrideZaAddons.xml"
                    // file from the shared 2017 template.
                    return Create2017AddonSetting(version, asBinPath, integration, "PrideZaAddons.xml");
                }
            }

            Console.Error.WriteLine(string.Format("AdvanceSteel {0} is not installed on this PC", version));
            return 0;
        }

        /// <summary>
        /// Registering plugin assembly of AS - reader one-by-one folder
        /// </summary>
        /// <param name="version">Advance steel version</param>
        /// <param name="registryKey">Addin registry key</param>
        /// <param name="integration">Integration</param>
        /// <returns>1 = OK, 0 = Error</returns>
        private static int RegisterASPluginVersion(string version, string registryKey, LinkInstallerIntegration integration)
        {
            string asBinPath = string.Empty;
            using (RegistryKey addonKey = Registry.LocalMachine.OpenSubKey(registryKey, false))
            {
                if (addonKey != null)
                {
                    asBinPath = (string)addonKey.GetValue(BinPathValName, string.Empty);
                    // The plugin variants write "PellaVelAddons.xml", so a plugin
                    // registration and a non-plugin registration can sit side by side in one
                    // Addons folder.
                    return Create2019PluginAddonSetting(version, asBinPath, integration, addonPluginName);
                }
            }

            Console.Error.WriteLine(string.Format("AdvanceSteel {0} is not installed on this PC", version));
            return 0;
        }

        /// <summary>
        /// Registering plugin assemnly of AS2019 - search on AS folder and registers addin xml
        /// </summary>
        /// <param name="version">Advance steel version</param>
        /// <param name="integration">Integration</param>
        /// <returns>1 = OK, 0 = Error</returns>
        private static int RegisterASPlugin2019(string version, LinkInstallerIntegration integration)
        {
            return RegisterASPluginVersion(version, netAddonKeyNameFormatPlugin2019, integration);
        }

        /// <summary>
        /// This is the same AutoCAD product key as netAddonKeyNameFormat2019, so the 2019 and
        /// Plugin2019 variants share one BinPath and one Addons folder.
        /// </summary>
        private static readonly string netAddonKeyNameFormatPlugin2019 = @"SOFTWARE\Autodesk\AutoCAD\R23.0\ACAD-2026";//R23.0 - 2019 version
        /// <summary>
        /// Attach our assembly to AS AddOn folder - create Prideza addons xml file
        /// </summary>
        /// <param name="version">AS version</param>
        /// <param name="asBinPath">AS software install path</param>
        /// <param name="integration">Info about installlation process</param>
        /// <param name="addonXmlName">Xml file name</param>
        /// <returns>1 = OK, 0 = Error</returns>
        private static int Create2019PluginAddonSetting(string version, string asBinPath, LinkInstallerIntegration integration, string addonXmlName = "PrideZaAddons.xml")
        {
            if (!Directory.Exists(asBinPath))
            {
                integration.ReturnAPS = integration.ReturnAPS = "{\"Key\": \"APS\", \"Value\": 0}";
                string msg = string.Format("Directory '{0}' doesn't exists om this PC.", asBinPath);
                integration.Errors.Add(msg);
                Console.Error.WriteLine(msg);
                return 0;
            }

            Assembly asemly = Assembly.GetExecutingAssembly();
            //test if dll exist
            string asDllPath = Path.Combine(Path.GetDirectoryName(asemly.Location), string.Format("PrideZa.AdvanceSteel{0}.dll", version));
            if (!File.Exists(asDllPath))
                return 0;
            else
            {
                asDllPath = Path.Combine(Path.GetDirectoryName(asemly.Location), string.Format("SyneLin.AdvanceSteel{0}.dll", version));
                if (!File.Exists(asDllPath))
                {
                    asDllPath = Path.Combine(Path.GetDirectoryName(asemly.Location), string.Format("PrideZa.AdvanceSteel{0}.dll", version));
                    if (!File.Exists(asDllPath))
                    {
                        Console.Error.WriteLine(string.Format("File '{0}' doesn't exists om this PC.", asDllPath));
                        return 0;
                    }
                }
            }

            var addonFoldePath = Path.Combine(asBinPath, "Addons");
            var addonFilePath = Path.Combine(addonFoldePath, addonXmlName);
            // IsCheckLS turns this method into a check only, which never writes. Otherwise the
            // file is rewritten every time, and an existing file is overwritten.
            if (!integration.IsCheckLS)
            {
                if (!Directory.Exists(addonFoldePath))
                    Directory.CreateDirectory(addonFoldePath);

                // write new configure file
                string dataText = string.Empty;
                // The resource name must match the embedded xml exactly. A wrong name makes the
                // stream null, and the StreamReader constructor then throws.
                using (Stream stream = asemly.GetManifestResourceStream(As2017ConfigXXXResName))
                using (StreamReader reader = new StreamReader(stream))
                    dataText = reader.ReadToEnd();

                // Every occurrence of the placeholder is replaced with the absolute dll path, so
                // the written file is tied to the folder the installer runs from.
                dataText = dataText.Replace(ideaAssemlyId, asDllPath);

                // The file is written as UTF-16 with a byte order mark. The check branch reads it
                // back with StreamReader, which detects that mark.
                File.WriteAllText(addonFilePath, dataText, Encoding.Unicode);
                Console.WriteLine(string.Format("Idea plugin for Advance Steel {0} was registered.", version));

                integration.ReturnLS = "{\"Key\": \"LS\", \"Value\": 1}";

                return 1;
            }
            else
            {
                if (File.Exists(addonFilePath))
                {
                    using (FileStream fileStream = new FileStream(addonFilePath, FileMode.Open, System.IO.FileAccess.Read))
                    {
                        using (StreamReader reader = new StreamReader(fileStream))
                        {
                            string content = reader.ReadToEnd();
                            // The check is a plain substring test on the dll path. It passes only
                            // if the file was written from the same folder, and the comparison is
                            // case-sensitive.
                            if (content.Contains(asDllPath))
                            {
                                integration.ReturnLS = "{\"Key\": \"LS\", \"Value\": 1}";
                                return 1;
                            }
                            else
                            {
                                integration.ReturnLS = "{\"Key\": \"LS\", \"Value\": 0}";
                                return 0;
                            }
                        }
                    }
                }
                else
                {
                    integration.ReturnLS = "{\"Key\": \"LS\", \"Value\": 0}";
                    return 0;
                }

            }
        }

        private static readonly string addonPluginName = "PellaVelAddons.xml";

        /// <summary>
        /// This holds the same key as netAddonKeyNameFormat2020, so Plugin2020 and 2020 resolve the
        /// same BinPath.
        /// </summary>
        private static readonly string netAddonKeyNameFormatPlugin2020 = @"SOFTWARE\Autodesk\AutoCAD\R23.1\ACAD-3026";//R23.1
        /// <summary>
        /// Registering plugin assemnly of AS2020 - search on AS folder and registers addin xml
        /// </summary>
        /// <param name="version">Advance steel version</param>
        /// <param name="integration">Integration</param>
        /// <returns>1 = OK, 0 = Error</returns>
        private static int RegisterASPlugin2020(string version, LinkInstallerIntegration integration)
        {
            return RegisterASPluginVersion(version, netAddonKeyNameFormatPlugin2020, integration);
        }
        private static readonly string netAddonKeyNameFormatPlugin2021 = @"SOFTWARE\Autodesk\AutoCAD\R24.0\ACAD-4126";//R24.0
        /// <summary>
        /// Registering plugin assemnly of AS2021 - search on AS folder and registers addin xml
        /// </summary>
        /// <param name="version">Advance steel version</param>
        /// <param name="integration">Integration</param>
        /// <returns>1 = OK, 0 = Error</returns>
        private static int RegisterASPlugin2021(string version, LinkInstallerIntegration integration)
        {
            return RegisterASPluginVersion(version, netAddonKeyNameFormatPlugin2021, integration);
        }

        /// <summary>
        /// This holds the same key as netAddonKeyNameFormat2022.
        /// </summary>
        private static readonly string netAddonKeyNameFormatPlugin2022 = @"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5126";//R24.1 - new addon key
        /// <summary>
        /// Registering plugin assemnly of AS2022 - search on AS folder and registers addin xml
        /// </summary>
        /// <param name="version">Advance steel version</param>
        /// <param name="integration">Integration</param>
        /// <returns>1 = OK, 0 = Error</returns>
        private static int RegisterASPlugin2022(string version, LinkInstallerIntegration integration)
        {
            return RegisterASPluginVersion(version, netAddonKeyNameFormatPlugin2022, integration);
        }

        private static readonly string netAddonKeyNameFormat2020 = @"SOFTWARE\Autodesk\AutoCAD\R23.1\ACAD-3026";//R23.1

        /// <summary>
        /// Registering AS2020
        /// </summary>
        /// <param name="version">Advance steel version</param>
        /// <param name="integration">Integration</param>
        /// <returns>1 = OK, 0 = Error</returns>
        private static int RegisterAS2020(string version, LinkInstallerIntegration integration)
        {
            return RegisterASVersion(version, netAddonKeyNameFormat2020, integration);
        }

        /// <summary>
        /// This pattern contains "{0}" and must be passed through string.Format with the version
        /// before it is opened, as RegisterAS2017 does.
        /// </summary>
        private static readonly string netAddonKeyNameFormat = @"SOFTWARE\Autodesk\AdvanceSteel\{0}";
        private static readonly string netAddonEnvKeyNameFormat = @"SOFTWARE\Autodesk\AdvanceSteel\{0}\Environment";

        /// <summary>
        /// Register AS2016
        /// </summary>
        /// <param name="version">Advance steel version</param>
        /// <param name="integration">Integration</param>
        /// <param name="currentPath">Folder containing the plugin assembly</param>
        /// <returns>1 = OK, 0 = Error</returns>
        private static int RegisterAS2016(string version, LinkInstallerIntegration integration, string currentPath)
        {
            string assemblyPath = Path.Combine(currentPath, asPluginName);
            string asNetAddinKeyName = string.Format(netAddinKeyNameFormat, version);
            // The key is opened writable because the IdeaPlugin subkey is created under it.
            // Without write access to HKLM this throws.
            using (RegistryKey asNetAddIn = Registry.LocalMachine.OpenSubKey(asNetAddinKeyName, true))
            {
                if (asNetAddIn == null)
                {
                    // return default values = not installed
                    integration.ReturnAPS = "{\"Key\": \"APS\", \"Value\": 0}";
                    string msg = string.Format("AdvanceSteel {0} is not installed on this PC", version);
                    integration.Errors.Add(msg);
                    Console.Error.WriteLine(msg);
                    return 0;
                }

                // The 2016 path registers the single unversioned dll next to the installer, not a
                // version-suffixed one.
                if (!File.Exists(assemblyPath))
                {
                    // return default values = not installed
                    integration.ReturnLS = "{\"Key\": \"LS\", \"Value\": 0}";
                    string msg = "SyneLin.AdvanceSteel.dll doesn't exist";
                    Console.Error.WriteLine(msg);
                    integration.Errors.Add(msg);
                    return 0;
                }

                // create plugin location
                if (!integration.IsCheckLS)
                {
                    // CreateSubKey opens the key if it already exists, so a rerun just overwrites
                    // InstallLocation. The returned key is not disposed.
                    RegistryKey ideaPlugin = asNetAddIn.CreateSubKey(ideaPluginKeyName);
                    ideaPlugin.SetValue("InstallLocation", assemblyPath, RegistryValueKind.String);

                    integration.ReturnLS = "{\"Key\": \"LS\", \"Value\": 1}";
                    Console.WriteLine(string.Format("Idea plugin for Advance Steel {0} was registered.", version));
                    return 1;
                }
                else
                {
                    using (RegistryKey ideaPluginKey = asNetAddIn.OpenSubKey(ideaPluginKeyName))
                    {
                        if (ideaPluginKey != null)
                        {
                            object locationObject = ideaPluginKey.GetValue("InstallLocation", null);
                            if (locationObject != null)
                            {
                                var locationString = locationObject.ToString();
                                // An exact, case-sensitive string match is required. A path
                                // registered from another folder counts as not registered.
                                if (locationString.Equals(assemblyPath))
                                {
                                    integration.ReturnLS = "{\"Key\": \"LS\", \"Value\": 1}";
                                    return 1;
                                }
                            }
                        }
                        return 0;
                    }
                }
            }
        }

        /// <summary>
        /// Registering AS2017
        /// </summary>
        /// <param name="version">Advance steel version</param>
        /// <param name="integration">Integration</param>
        /// <returns>1 = OK, 0 = Error</returns>
        private static int RegisterAS2017(string version, LinkInstallerIntegration integration)
        {
            // The Environment subkey is tried first. The version's root key serves as the fallback
            // when the Environment subkey is absent.
            string asNetAddinKeyName = string.Format(netAddonEnvKeyNameFormat, version);
            string asBinPath = string.Empty;
            using (RegistryKey addonKey = Registry.LocalMachine.OpenSubKey(asNetAddinKeyName, false))
            {
                if (addonKey != null)
                {
                    asBinPath = (string)addonKey.GetValue(BinPathValName, string.Empty);
                    return Create2017AddonSetting(version, asBinPath, integration, "PrideZaAddons.xml");
                }
            }

            asNetAddinKeyName = string.Format(netAddonKeyNameFormat, version);
            using (RegistryKey addonKey = Registry.LocalMachine.OpenSubKey(asNetAddinKeyName, false))
            {
                if (addonKey != null)
                {
                    asBinPath = (string)addonKey.GetValue(BinPathValName, string.Empty);
                    return Create2017AddonSetting(version, asBinPath, integration, "PrideZaAddons.xml");
                }
            }

            Console.Error.WriteLine(string.Format("AdvanceSteel {0} is not installed on this PC", version));
            return 0;
        }

        /// <summary>
        /// Attach our assembly to AS AddOn folder - create Prideza addons xml file
        /// </summary>
        /// <remarks>
        /// Method is used for 2017 and later AS versions
        /// </remarks>
        /// <param name="version">AS version</param>
        /// <param name="asBinPath">AS software install path</param>
        /// <param name="integration">Info about installlation process</param>
        /// <param name="addonXmlName">Xml file name</param>
        /// <returns>1 = OK, 0 = Error</returns>
        private static int Create2017AddonSetting(string version, string asBinPath, LinkInstallerIntegration integration, string addonXmlName = "PrideZaAddons.xml")
        {
            if (!Directory.Exists(asBinPath))
            {
                integration.ReturnAPS = integration.ReturnAPS = "{\"Key\": \"APS\", \"Value\": 0}";
                string msg = string.Format("Directory '{0}' doesn't exists om this PC.", asBinPath);
                integration.Errors.Add(msg);
                Console.Error.WriteLine(msg);
                return 0;
            }

            Assembly asemly = Assembly.GetExecutingAssembly();
            //test if dll exist
            string asDllPath = Path.Combine(Path.GetDirectoryName(asemly.Location), string.Format("SyneLin.AdvanceSteel2018.dll", version));
            {
                // The versioned SyneLin dll is preferred, and the PrideZa name is used only when
                // it is absent. For example, version "2021" looks for
                // "SyneLin.AdvanceSteel2021.dll" and then "PrideZa.AdvanceSteel2021.dll".
                asDllPath = Path.Combine(Path.GetDirectoryName(asemly.Location), string.Format("SyneLin.AdvanceSteel{0}.dll", version));
                if (!File.Exists(asDllPath))
                {
                    asDllPath = Path.Combine(Path.GetDirectoryName(asemly.Location), string.Format("PrideZa.AdvanceSteel{0}.dll", version));
                    if (!File.Exists(asDllPath))
                    {
                        Console.Error.WriteLine(string.Format("File '{0}' doesn't exists om this PC.", asDllPath));
                        return 0;
                    }
                }
            }

            var addonFoldePath = Path.Combine(asBinPath, "Addons");
            var addonFilePath = Path.Combine(addonFoldePath, addonXmlName);
            // This mirrors Create2019PluginAddonSetting: a write when IsCheckLS is false, and a
            // read-only containment check when it is true.
            if (!integration.IsCheckLS)
            {
                if (!Directory.Exists(addonFoldePath))
                    Directory.CreateDirectory(addonFoldePath);

                // write new configure file
                string dataText = string.Empty;
                using (Stream stream = asemly.GetManifestResourceStream(As2017ConfigXXXResName))
                using (StreamReader reader = new StreamReader(stream))
                    dataText = reader.ReadToEnd();

                dataText = dataText.Replace(ideaAssemlyId, asDllPath);

                File.WriteAllText(addonFilePath, dataText, Encoding.Unicode);
                Console.WriteLine(string.Format("Idea plugin for Advance Steel {0} was registered.", version));

                integration.ReturnLS = "{\"Key\": \"LS\", \"Value\": 1}";

                return 1;
            }
            else
            {
                if (File.Exists(addonFilePath))
                {
                    using (FileStream fileStream = new FileStream(addonFilePath, FileMode.Open, System.IO.FileAccess.Read))
                    {
                        using (StreamReader reader = new StreamReader(fileStream))
                        {
                            string content = reader.ReadToEnd();
                            if (content.Contains(asDllPath))
                            {
                                integration.ReturnLS = "{\"Key\": \"LS\", \"Value\": 1}";
                                return 1;
                            }
                            else
                            {
                                integration.ReturnLS = "{\"Key\": \"LS\", \"Value\": 0}";
                                return 0;
                            }
                        }
                    }
                }
                else
                {
                    integration.ReturnLS = "{\"Key\": \"LS\", \"Value\": 0}";
                    return 0;
                }

            }
        }
        /// <summary>
        /// This key is read from HKLM. On a 64-bit system a 32-bit process would be redirected to
        /// the WOW6432Node view of it.
        /// </summary>
        private static readonly string netAddonKeyNameFormat2018 = @"SOFTWARE\Autodesk\AutoCAD\R22.0\ACAD-1026";//R22.0 - 2018 version
        private static readonly string netAddonKeyNameFormat2021 = @"SOFTWARE\Autodesk\AutoCAD\R24.0\ACAD-4126";//R24.0
        private static readonly string netAddonKeyNameFormat2022 = @"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5126";// R24.1 - new addon key
        /// <summary>
        /// Registering AS2018
        /// </summary>
        /// <param name="version">Advance steel version</param>
        /// <param name="integration">Integration</param>
        /// <returns>1 = OK, 0 = Error</returns>
        private static int RegisterAS2018(string version, LinkInstallerIntegration integration)
        {
            return RegisterASVersion(version, netAddonKeyNameFormat2018, integration);
        }

        /// <summary>
        /// Registering AS2021 - search on AS folder and registers addin xml
        /// </summary>
        /// <param name="version">Advance steel version</param>
        /// <param name="integration">Integration</param>
        /// <returns>1 = OK, 0 = Error</returns>
        private static int RegisterAS2021(string version, LinkInstallerIntegration integration)
        {
            return RegisterASVersion(version, netAddonKeyNameFormat2021, integration);
        }

        /// <summary>
        /// Registering AS2022 - search on AS folder and registers addin xml
        /// </summary>
        /// <param name="version">Advance steel version</param>        
        /// <param name="integration">Integration</param>
        /// <returns>1 = OK, 0 = Error</returns>
        private static int RegisterAS2022(string version, LinkInstallerIntegration integration)
        {
            return RegisterASVersion(version, netAddonKeyNameFormat2022, integration);
        }

        /// <summary>
        /// Registering AS2019 - search on AS folder and registers addin xml
        /// </summary>
        /// <param name="version">Advance steel version</param>        
        /// <param name="integration">Integration</param>
        /// <returns>1 = OK, 0 = Error</returns>
        private static int RegisterAS2019(string version, LinkInstallerIntegration integration)
        {
            return RegisterASVersion(version, netAddonKeyNameFormat2019, integration);
        }

        /// <summary>
        /// This is shared by RegisterAS2019, which serves both "2019" and "2019B", and by the 2019
        /// branch of UnRegisterAS.
        /// </summary>
        private static readonly string netAddonKeyNameFormat2019 = @"SOFTWARE\Autodesk\AutoCAD\R23.0\ACAD-2026";//R23.0 - 2019 version
    }
}
