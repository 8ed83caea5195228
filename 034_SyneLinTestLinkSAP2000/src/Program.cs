/*
 * Reports SAP2000 plug-in status as a bracketed list of Key/Value entries written to standard
 * output, and can run a plug-in install batch file. Main reads the arguments twice. The first pass
 * picks the connection objects and batch-name suffix from -VER: flags and the bitness from
 * -x64/-x86, so those flags may appear anywhere. The second pass runs each action (-i:, APS, LS)
 * in argument order. The LS result depends on the registry check in IsPlugInSAPInstaled, and -i:
 * calls DeleteKey and RunProcess.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Microsoft.Win32;
using SAP2000v20PlugIn_IDEA_Connection;
using SAP2000v21PlugIn_IDEA_Connection;

namespace SyneLin.TestLinkSAP2000
{
    class Program
    {
        /// <summary>
        /// Registry subkey under HKEY_LOCAL_MACHINE that IsPlugInSAPInstaled opens read-only to
        /// find the recorded install directory.
        /// </summary>
        private const string MsIDEAKeyName = @"SOFTWARE\IDEA TorneRa";
        static void Main(string[] args)
        {

            // Output opens with "{ [" and is closed with "] }" after the loop at the end, so
            // running with no arguments prints "{ [] }".
            var sb = new StringBuilder();
            sb.Append("{ [");
            List<string> values = new List<string>();

            // A version's instance is created only when its -VER: flag appears, and null means
            // that version was not requested. Versions 22 and 23 reuse the v21 connection type and
            // call version-specific methods on it in the APS branch.
            SAP2000v20PlugIn_IDEA_Connection.SAPConnection vSAP20 = null;
            SAP2000v21PlugIn_IDEA_Connection.SAPConnection vSAP21 = null;
            SAP2000v21PlugIn_IDEA_Connection.SAPConnection vSAP22 = null;
            SAP2000v21PlugIn_IDEA_Connection.SAPConnection vSAP23 = null;
            bool isx64 = false;
            bool isx86 = false;
            // Suffix used in the batch file name. When several -VER: flags are given the last one
            // wins, and 21, 22 and 23 all give "v21".
            string plugName = string.Empty;

            // The first pass only records settings, so the actions below see them wherever the
            // flags sit. Unknown arguments are ignored here.
            foreach (string a in args)
            {
                switch (a)
                {
                    case "-VER:20":
                        vSAP20 = new SAP2000v20PlugIn_IDEA_Connection.SAPConnection();
                        plugName = "v20";
                        break;
                    case "-VER:21":
                        vSAP21 = new SAP2000v21PlugIn_IDEA_Connection.SAPConnection();
                        plugName = "v21";
                        break;
                    case "-VER:22":
                        vSAP22 = new SAP2000v21PlugIn_IDEA_Connection.SAPConnection();
                        plugName = "v21";
                        break;
                    case "-VER:23":
                        vSAP23 = new SAP2000v21PlugIn_IDEA_Connection.SAPConnection();
                        plugName = "v21";
                        break;
                    case "-x64":
                        isx64 = true;
                        break;
                    case "-x86":
                        isx86 = true;
                        break;
                }

            }

            // In the second pass each occurrence of an action does its work again, so repeating
            // APS or LS adds repeated entries in the same order.
            foreach (string action in args)
            {
                switch (action)
                {
                    case "-i:":
                        {
                            //install or uninstall
                            if (isx64)
                            {
                                string licError = string.Empty;
                                string dir = string.Empty;
                                IsPlugInSAPInstaled(ref licError, ref dir);

                                // On x64 the plug-in's InprocServer32 registration is removed
                                // before the batch file runs. The x86 branch does not do this.
                                DeleteKey();

                                // With plugName "v21" this runs Idea4SAP2000v21x64.bat from the
                                // application base directory. With no -VER: flag plugName is
                                // empty, giving Idea4SAP2000x64.bat. The exit code is not checked.
                                RunProcess(AppDomain.CurrentDomain.BaseDirectory + "Idea4SAP2000" + plugName + "x64.bat", null, out string a1,
                                    out string a2);
                            }

                            if (isx86)
                            {
                                string licError = string.Empty;
                                string dir = string.Empty;
                                IsPlugInSAPInstaled(ref licError, ref dir);
                                RunProcess(AppDomain.CurrentDomain.BaseDirectory + "Idea4SAP2000" + plugName + "x86.bat", null,
                                    out string a1,
                                    out string a2);
                            }

                            break;
                        }
                    case "APS":
                        {
                            // A and B are passed by ref to each requested version in turn, so the
                            // tests below see whatever the last call leaves. After the v21, v22
                            // and v23 calls, B is set to true whatever the call returned.
                            string A = string.Empty;
                            bool B = false;
                            if (vSAP20!=null)
                            {
                                vSAP20.GetInstalationSAP_API(ref A, ref B);
                            }
                            if(vSAP21 != null)
                            {
                                vSAP21.GetInstalationSAP_API(ref A, ref B);
                                B = true;
                            }
                            if (vSAP22 != null)
                            {
                                vSAP22.GetInstalationSAP_APIv22(ref A, ref B);
                                B = true;
                            }
                            if (vSAP23 != null)
                            {
                                vSAP23.GetInstalationSAP_APIv23(ref A, ref B);
                                B = true;
                            }

                            string value;
                            // A non-empty A gives 0. Otherwise the value is 1 when B is true with
                            // -x64, or when B is false with -x86. Example: -VER:21 -x64 APS with A
                            // left empty gives Value 1, while -VER:21 -x86 APS gives 0 because B
                            // is forced true. If both bitness flags are set, the x64 test comes
                            // first.
                            if (!string.IsNullOrEmpty(A))
                            {
                                value = "{ \"Key\": \"APS\", \"Value\": \"0\" }";
                            }
                            else if (B && isx64)
                            {
                                value = "{ \"Key\": \"APS\", \"Value\": \"1\" }";
                            }
                            else if (!B && isx86)
                            {
                                value = "{ \"Key\": \"APS\", \"Value\": \"1\" }";
                            }
                            else
                            {
                                value = "{ \"Key\": \"APS\", \"Value\": \"0\" }";
                            }

                            values.Add(value);

                            break;
                        }
                    case "LS":
                        {
                            // The ProgID lookup of the last requested version decides oType, and
                            // Type.GetTypeFromProgID returns null for an unregistered ProgID. With
                            // no -VER: flag oType stays null, so LS reports 0.
                            Type oType=null;

                            if (vSAP20!=null)
                            {
                                oType = Type.GetTypeFromProgID("SAP2000v20PlugIn_PrideZa.cPlugin");
                            }

                            if (vSAP21!=null)
                            {
                                oType = Type.GetTypeFromProgID("SAP2000v21PlugIn_PrideZa.cPlugin");
                            }

                            if (vSAP22 != null)
                            {
                                oType = Type.GetTypeFromProgID("SAP2000v21PlugIn_PrideZa.cPlugin");
                            }

                            if (vSAP23 != null)
                            {
                                oType = Type.GetTypeFromProgID("SAP2000v21PlugIn_PrideZa.cPlugin");
                            }

                            string dir = string.Empty;
                            string err = string.Empty;
                            IsPlugInSAPInstaled(ref err, ref dir);

                            // Any registry error forces 0 even when the COM type is registered.
                            // This includes an install directory that differs from this program's
                            // base directory.
                            if (!string.IsNullOrEmpty(err))
                            {
                                oType = null;
                            }


                            string value;

                            if (oType == null)
                            {
                                value = "{ \"Key\": \"LS\", \"Value\": \"0\" }";
                            }
                            else
                            {
                                value = "{ \"Key\": \"LS\", \"Value\": \"1\" }";
                            }
                            
                            values.Add(value);
                            break;
                        }
                }
            }


            // Joins the entries with commas, with no separator before the first one.
            bool first = true;
            foreach (var value in values)
            {
                if (!first)
                {
                    sb.Append(',');
                }

                sb.Append(value);
                    
                first = false;
            }


                sb.Append("] }");
            Console.Write(sb.ToString());
        }


        /// <summary>
        /// Opens the plug-in's CLSID key under HKEY_CLASSES_ROOT for writing and deletes its
        /// InprocServer32 subtree. A missing key is skipped by the null check, and a missing subkey
        /// is skipped because throwOnMissingSubKey is false. Returns 1 whenever it returns.
        /// </summary>
        public static int DeleteKey()
        {
            string subkey = @"CLSID\{0F6E55B3-815F-47FD-90AD-0C95810CBE74}";
            using (RegistryKey dllKey = Registry.ClassesRoot.OpenSubKey(subkey, true))
            {
                if (dllKey != null)
                {
                    dllKey.DeleteSubKeyTree("InprocServer32", false);
                }
            }

            return 1;
        }


        /// <summary>
        /// Starts command with the given arguments and no window, blocks until the process exits
        /// and returns its exit code. outputStr and errorStr are always returned as empty strings.
        /// </summary>
        public static int RunProcess(string command, string arguments, out string outputStr, out string errorStr)
        {

            #region Build process
            Process exeProcess = new Process();
            ProcessStartInfo processStartInfo = new ProcessStartInfo(command);
            processStartInfo.Arguments = arguments;
            processStartInfo.CreateNoWindow = true;
            exeProcess.StartInfo = processStartInfo;
            #endregion

            #region Run command
            exeProcess.Start();
            #endregion

            outputStr = "";
            errorStr = "";
            // WaitForExit must come before reading ExitCode, which throws while the process is
            // still running. Dispose then releases the process handle.
            exeProcess.WaitForExit();
            int exitCode = exeProcess.ExitCode;
            exeProcess.Dispose();
            return exitCode;
        }


        /// <summary>
        /// Reads CurrentInstallDir4SAP2000 from the key in the 64-bit or 32-bit registry view that
        /// matches the OS. It reports through licError whether that value matches this program's
        /// base directory. On a match nothing is written. On a mismatch dir gets the recorded path
        /// and licError is set. If the key is absent, only licError is set.
        /// </summary>
        private static void IsPlugInSAPInstaled(ref string licError, ref string dir)
        {
            //Get key
            bool is64BitOperatingSystem = Environment.Is64BitOperatingSystem;
            using (RegistryKey registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(MsIDEAKeyName, false))
            {
                //Check installation
                if (registryKey != null)
                {

                    string rv = "CurrentInstallDir4SAP2000";
                    registryKey.GetSubKeyNames();
                    // A backslash is appended so that a stored path without a trailing separator
                    // can equal BaseDirectory. For example, a stored value ending in \Plug becomes
                    // one ending in \Plug\.
                    string directory = (string) registryKey.GetValue(rv, string.Empty) + "\\";
                    string StartupPath = AppDomain.CurrentDomain.BaseDirectory;

                    if (String.IsNullOrEmpty(directory))
                    {
                        licError = ("PlugIn is not correctly installed");
                        return;
                    }

                    //IDEA directory = SAP current directory
                    if (string.Compare(StartupPath, directory, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        return;
                    }
                    else
                    {
                        dir = directory;
                        licError = "PlugIn is not correctly installed";
                        return;
                    }
                }
                else
                {
                    licError = ("PlugIn is not installed");
                }
            }
        }
    }
}
