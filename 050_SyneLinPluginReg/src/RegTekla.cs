using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace SyneLin.PluginReg
{
    /// <summary>
    /// Registers the Tekla Structures link of the older versions (21.0 to 2018): the link's
    /// assembly beside this installer is copied into the plug-in folder of Tekla Structures.
    /// The subclasses change the assembly for the newer links.
    /// </summary>
    internal class RegTekla
    {
        protected string teklaLinkName;
        protected string MsUnistallKeyName;
        protected string InstallLocValName;
        protected string DisplayValName;

        internal RegTekla()
        {
            this.teklaLinkName = "SyneLin.TeklaLink.dll";
            this.MsUnistallKeyName = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
            this.InstallLocValName = "InstallLocation";
            this.DisplayValName = "DisplayName";
        }

        internal static int RegisterTekla(string version, string cadPath, LinkInstallerIntegration integration)
        {
            return new RegTekla().Register(version, cadPath, integration);
        }

        /// <summary>
        /// The Tekla folder is cadPath when given, else the install location of "Tekla Structures
        /// &lt;version&gt;" in the uninstall registry. APS is 1 once the folder is found; LS is 1 when
        /// the link is in its plug-in folder (check mode) or was copied there.
        /// </summary>
        internal int Register(string version, string cadPath, LinkInstallerIntegration integration)
        {
            integration.ReturnLS = @"{""Key"": ""LS"", ""Value"": 0}";
            integration.ReturnAPS = @"{""Key"": ""APS"", ""Value"": 0}";

            string teklaDir = string.IsNullOrEmpty(cadPath) ? FindTeklaInRegistry(version) : cadPath;
            if (string.IsNullOrEmpty(teklaDir) || !Directory.Exists(teklaDir))
            {
                string error = string.Format("Tekla Structures {0} was not found in registry {1}", version, MsUnistallKeyName);
                integration.Errors.Add(error);
                Console.Error.WriteLine(error);
                return 0;
            }

            integration.ReturnAPS = @"{""Key"": ""APS"", ""Value"": 1}";

            // Versions up to 2018 keep their binaries under "nt\bin", the later ones under "bin".
            string binDir = Directory.Exists(Path.Combine(teklaDir, "nt")) ? Path.Combine(teklaDir, "nt", "bin") : Path.Combine(teklaDir, "bin");
            string pluginDir = Path.Combine(binDir, "plugins", "PrideZa");
            string targetPath = Path.Combine(pluginDir, teklaLinkName);
            if (integration.IsCheckLS)
            {
                if (!File.Exists(targetPath))
                {
                    return 0;
                }
                integration.ReturnLS = @"{""Key"": ""LS"", ""Value"": 1}";
                return 1;
            }

            string sourcePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), teklaLinkName);
            if (!File.Exists(sourcePath))
            {
                string error = string.Format("File '{0}' doesn't exists om this PC.", sourcePath);
                integration.Errors.Add(error);
                Console.Error.WriteLine(error);
                return 0;
            }

            Directory.CreateDirectory(pluginDir);
            File.Copy(sourcePath, targetPath, true);
            Console.WriteLine(string.Format("Idea plugin for Tekla Structures {0} was registered.", version));
            integration.ReturnLS = @"{""Key"": ""LS"", ""Value"": 1}";
            return 1;
        }

        string FindTeklaInRegistry(string version)
        {
            using (RegistryKey unistallKey = Registry.LocalMachine.OpenSubKey(MsUnistallKeyName, false))
            {
                if (unistallKey == null)
                {
                    return string.Empty;
                }

                Regex teklaRgx = new Regex("^Tekla Structures " + Regex.Escape(version), RegexOptions.IgnoreCase);
                foreach (string keyName in unistallKey.GetSubKeyNames())
                {
                    using (RegistryKey teklaKey = unistallKey.OpenSubKey(keyName, false))
                    {
                        string appName = (string)teklaKey?.GetValue(DisplayValName, string.Empty);
                        string location = (string)teklaKey?.GetValue(InstallLocValName, string.Empty);
                        if (!string.IsNullOrEmpty(appName) && teklaRgx.IsMatch(appName) && !string.IsNullOrEmpty(location))
                        {
                            return location;
                        }
                    }
                }
            }
            return string.Empty;
        }
    }
}
