/*
 * Command-line probe that handles each argument in turn and writes the results to the console as a
 * bracketed, comma-separated list of Key/Value entries. "APS" reports 1 when the
 * StaadPro.OpenSTAAD COM ProgID resolves and 0 otherwise. "LS" reports 1 only when its ProgID
 * resolves and the registry install directory matches this program's base directory. "/i:" removes
 * a COM server registration, runs a batch file from the program folder and returns without
 * printing anything.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace SyneLin.TestLinkStaadPro
{
    class Program
    {
        private const string MsIDEAKeyName = @"SOFTWARE\PrideZa";

        static void Main(string[] args)
        {
            StringBuilder strResult = new StringBuilder();
            strResult.Append("{ [");
            List<string> testResult = new List<string>();

            string strAppPath = AppDomain.CurrentDomain.BaseDirectory;
            // Arguments are handled in order, so a repeated argument adds a repeated entry, and
            // unknown arguments add nothing.
            foreach (string arg in args)
            {
                switch (arg)
                {
                    case "/i:":
                        //1. delete Register
                        DeleteKey();

                        RunProcess(Path.Combine(strAppPath, "Idea4StaadPro.bat"), null);

                        // Returning here skips the output below, including results from arguments
                        // handled earlier.
                        return;
                    case "APS":
                        if (Type.GetTypeFromProgID("StaadPro.OpenSTAAD") == null)
                            testResult.Add("{ \"Key\": \"APS\", \"Value\": \"0\" }");
                        else
                        {
                            testResult.Add("{ \"Key\": \"APS\", \"Value\": \"1\" }");
                        }
                        break;
                    case "LS":
                        Type t = null;
                        t = Type.GetTypeFromProgID("STAADPro_PrideZa.PrideZa");
                        string licError = string.Empty;
                        // licError stays empty only when the registry check passes, and any
                        // message clears t so LS reports 0.
                        IsPlugInSTAADProInstaled(ref licError);
                        if (!string.IsNullOrEmpty(licError))
                        {
                            t = null;
                        }

                        if (t == null)
                            testResult.Add("{ \"Key\": \"LS\", \"Value\": \"0\" }");
                        else
                        {
                            testResult.Add("{ \"Key\": \"LS\", \"Value\": \"1\" }");
                        }
                        break;
                    default:
                        break;

                }

            }
            // A comma goes only between entries, so two results give "{ [a,b] }" and none gives "{
            // [] }".
            bool first = true;
            foreach (string testRow in testResult)
            {
                if (first == false)
                {
                    strResult.Append(",");
                }
                strResult.Append(testRow);
                first = false;
            }


            strResult.Append("] }");

            Console.Write(strResult.ToString());

        }

        private static void IsPlugInSTAADProInstaled(ref string licError)
        {
            // On a 64-bit OS the 64-bit registry view is used, so a 32-bit process reads the
            // native key rather than the redirected one.
            RegistryView registryView = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
            using (RegistryKey ideaKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView).OpenSubKey(MsIDEAKeyName, false))
            {
                if (ideaKey == null)
                {
                    licError = "PlugIn is not installed";
                    return;
                }

                string strValue = "CurrentInstallDir4StaadPRO";
                ideaKey.GetSubKeyNames();
                // A backslash is appended to the stored directory, so "C:\P" becomes "C:\P\" and
                // can equal a base directory that ends with a separator.
                string plugInPath = ((string)ideaKey.GetValue(strValue, string.Empty)) + "\\";
                string installPath = AppDomain.CurrentDomain.BaseDirectory;



                if (string.IsNullOrEmpty(plugInPath))
                {
                    licError = "PlugIn is not correctly installed";
                    return;
                }

                // Case is ignored, and only an exact match (result 0) leaves licError empty.
                int strComp = String.Compare(installPath, plugInPath, StringComparison.InvariantCultureIgnoreCase);

                if (strComp == 0)
                    return;

                licError = "PlugIn is not correctly installed";
            }
        }
        //function for registry erase
        public static int DeleteKey()
        {

            string key = @"CLSID\{849477D4-D216-4FFC-8D06-0E3B5E55FF78}";
            using (RegistryKey parentKey = Registry.ClassesRoot.OpenSubKey(key, true))
            {
                // Delete the subkey using the DeleteSubKeyTree() method.
                if (parentKey != null)
                {
                    // Passing false means a missing InprocServer32 subkey raises no exception, and
                    // the method returns 1 in every case.
                    parentKey.DeleteSubKeyTree("InprocServer32", false);
                }
            }
            return 1;
        }
        /// <summary>
        /// Starts the command with no window requested, blocks until it exits and returns its exit
        /// code, which the "/i:" caller ignores.
        /// </summary>
        public static int RunProcess(string command, string arguments)
        {
            Process process = new Process();
            process.StartInfo = new ProcessStartInfo(command)
            {
                Arguments = arguments,
                CreateNoWindow = true,
            };

            process.Start();
            process.WaitForExit();

            int exitCode = process.ExitCode;
            process.Dispose();
            return exitCode;
        }

    }
}
