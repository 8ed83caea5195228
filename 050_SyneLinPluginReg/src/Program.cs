/*
 * Registers or removes CAD plugins for Advance Steel, Tekla and Revit, choosing the action from a
 * mode switch in the first argument, an optional "-VER:" value in the second and an optional
 * "-CADPATH:" value in the third. Main fills a LinkInstallerIntegration object and hands it to
 * every Reg* helper it calls, so flags and results pass between them through that one object. When
 * no version is given, several modes loop over a fixed version list. Afterwards, if "LS" or "APS"
 * appeared among the arguments, the returned strings are printed as a bracketed, comma-joined
 * list. The exit code is the value returned by the last helper call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using System.Security.Principal;
using System.Text;

namespace SyneLin.PluginReg
{
    /// <summary>
    /// Class used for pass data between installers
    /// </summary>
    class LinkInstallerIntegration
    {
        /// <summary>
        /// Result strings start empty and Errors starts as an empty list, so if no helper sets a
        /// result, the output step in Main prints just "[]".
        /// </summary>
        internal LinkInstallerIntegration()
        {
            ReturnAPS = string.Empty;
            ReturnLS = string.Empty;
            Errors = new List<string>();
        }

        /// <summary>
        /// Set by Main when any argument, in any position, equals "LS" ignoring case; together with
        /// IsCheckAPS it decides whether results are printed.
        /// </summary>
        internal bool IsCheckLS { get; set; }

        internal bool IsCheckAPS { get; set; }

        /// <summary>
        /// Printed after ReturnAPS in the output list, with a comma between them only when both are
        /// non-empty.
        /// </summary>
        internal string ReturnLS { get; set; }

        internal string ReturnAPS { get; set; }


        internal List<string> Errors { get; set; }
    }

    static class Program
    {
        /// <summary>
        /// Mode names are matched with ordinal Equals against the upper-cased first argument, so
        /// they must stay upper case; exact equality also keeps "-REVITPLUGIN" from matching
        /// "-REVITPLUGIN_RM".
        /// </summary>
        private static readonly string AdvanceSteelParName = "-AS";
        private static readonly string TeklaParName = "-TEKLA";
        /// <summary>
        /// Prefix values end in a colon and the text after the colon is taken as the value, e.g.
        /// "-VER:2020" gives "2020".
        /// </summary>
        private static readonly string VersionParName = "-VER:";
        private static readonly string RevitParName = "-REVIT";
        private static readonly string RevitPlugInParName = "-REVITPLUGIN";
        private static readonly string ASPlugInParName = "-ASPLUGIN";
        private static readonly string TeklaPlugInParName = "-TEKLAPLUGIN";
        private static readonly string CadDirParName = "-CADPATH:";

        private static readonly string AdvanceSteelRemoveParName = "-AS_RM";
        private static readonly string RevitRemoveParName = "-REVIT_RM";
        private static readonly string RevitPlugInRemoveParName = "-REVITPLUGIN_RM";
        private static readonly string ASPlugInRemoveParName = "-ASPLUGIN_RM";

        private static int Main(string[] args)
        {
            int result = 0;

            var linkInfo = new LinkInstallerIntegration();
            try
            {
                // With no arguments the method returns 0 before the LS/APS scan, so nothing is
                // printed except this message.
                if (args.Length < 1)
                {
                    Console.WriteLine("No argument");
                    return 0;
                }

                // The scan covers every argument, so "LS" given in position 1 also leaves version
                // empty because it lacks the "-VER:" prefix.
                linkInfo.IsCheckLS = !string.IsNullOrEmpty(args.FirstOrDefault(v => v.Equals("LS", StringComparison.CurrentCultureIgnoreCase)));
                linkInfo.IsCheckAPS = !string.IsNullOrEmpty(args.FirstOrDefault(v => v.Equals("APS", StringComparison.CurrentCultureIgnoreCase)));

                string mode = args[0].ToUpper();
                string version = string.Empty;
                string cadPath = string.Empty;

                if (args.Length > 1)
                {
                    string versionArg = args[1].Trim();
                    // The version is recognised only in the second position; the prefix test
                    // ignores case, so "-ver:2019" also yields "2019".
                    if (versionArg.StartsWith(VersionParName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        version = versionArg.Substring(VersionParName.Length, versionArg.Length - VersionParName.Length);
                    }
                }

                //prepare cadpath argument and check if folder exists
                if (args.Length > 2)
                {
                    string cadPathArg = args[2].Trim();
                    // The path is recognised only in the third position; a missing directory is
                    // reported but cadPath is still used by the later Tekla calls.
                    if (cadPathArg.ToUpper().StartsWith(CadDirParName))
                    {
                        cadPath = cadPathArg.Substring(CadDirParName.Length, cadPathArg.Length - CadDirParName.Length);

                        if (!Directory.Exists(cadPath))
                        {
                            Console.Error.WriteLine(string.Format("Directory '{0}' doesn't exist.", cadPath));
                        }
                    }
                }
                if (mode.Equals(AdvanceSteelParName))
                {
                    if (string.IsNullOrEmpty(version))
                    {
                        // Advance Steel registration defaults to "2016" when no version was given.
                        version = "2016";
                    }
                    result = RegAutodeskAS.RegisterAS(version, linkInfo);
                }
                else if (mode.Equals(AdvanceSteelRemoveParName))
                {
                    // Whitespace counts as no version here, e.g. "-VER: " after trimming leaves "
                    // ", which triggers removal of every listed version.
                    if (string.IsNullOrWhiteSpace(version))
                    {
                        foreach (var itemVersion in GetASVersionList())
                        {
                            // Each iteration overwrites result, so the exit code reflects only the
                            // last version removed.
                            result = RegAutodeskAS.UnRegisterAS(itemVersion, linkInfo);
                        }
                    }
                    else
                        result = RegAutodeskAS.UnRegisterAS(version, linkInfo);
                }
                else if (mode.Equals(TeklaParName))
                {
                    if (string.IsNullOrEmpty(version))
                    {
                        version = "21.0";
                    }
                    // The match is exact and case-sensitive: a listed value such as "2017i" goes
                    // to RegTekla, while any other, e.g. "2019.0" or "2017I", goes to
                    // RegTeklaCBFEM.
                    if (version == "21.0" || version == "2016" || version == "2016i" || version == "2017" || version == "2017i" || version == "2018")
                    {
                        result = RegTekla.RegisterTekla(version, cadPath, linkInfo);
                    }
                    else
                    {
                        result = RegTeklaCBFEM.RegisterTekla(version, cadPath, linkInfo);
                    }
                }
                else if (mode.Equals(RevitParName))
                {
                    // The version is passed through unchanged and may be empty.
                    result = RegRevit.RegisterRevitDesktop(version, linkInfo);
                }
                else if (mode.Equals(RevitRemoveParName))
                {
                    result = RegRevit.UnRegisterRevitDesktop(version,linkInfo);
                }
                else if (mode.Equals(RevitPlugInParName))
                {
                    if (string.IsNullOrEmpty(version))
                    {
                        // Without a version, every year in GeteRevitVerionList is registered in
                        // turn.
                        foreach (var itemVersion in GeteRevitVerionList())
                        {
                            result = RegRevitPlugIn.RegisterRevitDPlugIn(itemVersion, linkInfo);
                        }
                    }
                    else
                        result = RegRevitPlugIn.RegisterRevitDPlugIn(version, linkInfo);
                }
                else if (mode.Equals(RevitPlugInRemoveParName))
                {
                    if (string.IsNullOrEmpty(version))
                    {
                        foreach (var itemVersion in GeteRevitVerionList())
                        {
                            result = RegRevitPlugIn.UnRegisterRevitDPlugIn(itemVersion, linkInfo);
                        }
                    }
                    else
                        result = RegRevitPlugIn.UnRegisterRevitDPlugIn(version, linkInfo);
                }
                else if (mode.Equals(ASPlugInParName))
                {
                    if (string.IsNullOrEmpty(version))
                    {
                        foreach (var itemVersion in GetASPluginVersionList())
                        {
                            // Advance Steel plugin modes reuse RegisterAS and UnRegisterAS with
                            // the "PluginYYYY" identifiers instead of plain years.
                            result = RegAutodeskAS.RegisterAS(itemVersion, linkInfo);
                        }
                    }
                    else
                        result = RegAutodeskAS.RegisterAS(version, linkInfo);
                    
                }
                else if (mode.Equals(ASPlugInRemoveParName))
                {
                    if (string.IsNullOrEmpty(version))
                    {
                        foreach (var itemVersion in GetASPluginVersionList())
                        {
                            result = RegAutodeskAS.UnRegisterAS(itemVersion, linkInfo);
                        }
                    }
                    else
                        result = RegAutodeskAS.UnRegisterAS(version, linkInfo);
                }
                else if (mode.Equals(TeklaPlugInParName))
                {
                    if (string.IsNullOrEmpty(version))
                    {
                        foreach (var itemVersion in GetTeklaVersionList())
                        {
                            // Without a version, the plugin is registered for each entry in
                            // GetTeklaVersionList, all with the same cadPath.
                            result = RegTeklaCBFEMPlugin.RegisterTekla(itemVersion, cadPath, linkInfo);
                        }
                    }
                    else
                        result = RegTeklaCBFEMPlugin.RegisterTekla(version, cadPath, linkInfo);
                }
                else
                {
                    // An unknown mode leaves result at 0, so the process still exits with 0.
                    Console.Error.WriteLine("Invalid argument");
                }
                

                // After a plugin removal, the shared WebView folder under the common application
                // data directory is deleted recursively. If it does not exist, the exception is
                // caught below, and result keeps the value from the removal call.
                if (mode.Equals(ASPlugInRemoveParName) || mode.Equals(RevitPlugInRemoveParName))
                {
                    var webViewDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PrideZa", "WebView");
                    Directory.Delete(webViewDir, true);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reduced to their message; result keeps whatever value it had, and
                // the output step below still runs.
                Console.Error.WriteLine(ex.Message);
            }

            // Example: ReturnAPS "a" and ReturnLS "b" print "[a,b]"; only ReturnLS "b" prints
            // "[b]"; neither prints "[]".
            if (linkInfo.IsCheckLS || linkInfo.IsCheckAPS)
            {
                StringBuilder returnPost = new StringBuilder();
                returnPost.Append("[");
                if (!string.IsNullOrEmpty(linkInfo.ReturnAPS))
                {
                    returnPost.Append(linkInfo.ReturnAPS);
                }
                if (!string.IsNullOrEmpty(linkInfo.ReturnLS))
                {
                    if (!string.IsNullOrEmpty(linkInfo.ReturnAPS))
                    {
                        returnPost.Append(",");
                    }
                    returnPost.Append(linkInfo.ReturnLS);
                }

                returnPost.Append("]");
                Console.WriteLine(returnPost.ToString());
            }

            return result;
        }

        /// <summary>
        /// Used only when "-TEKLAPLUGIN" has no version; none of these entries appear in the
        /// RegTekla list in Main.
        /// </summary>
        private static List<string> GetTeklaVersionList()
        {
            return new List<string>()
            {
                "2018i",
                "2019.0",
                "2019.1",
                "2020.0",
                "2021.0",
            };
        }

        private static List<string> GetASPluginVersionList()
        {
            return new List<string>()
            {
                "Plugin2019",
                "Plugin2020",
                "Plugin2021",
            };
        }

        /// <summary>
        /// Used only when "-AS_RM" has no version; "-AS" registration uses a single version
        /// instead.
        /// </summary>
        private static List<string> GetASVersionList()
        {
            return new List<string>()
            {
                "2016",
                "2017",
                "2018",
                "2019",
                "2019B",
                "2020",
                "2021",
            };
        }

        private static List<string> GeteRevitVerionList()
        {
            return new List<string>()
            {
                "2019",
                "2020",
                "2021",
            };
        }
    }
}
