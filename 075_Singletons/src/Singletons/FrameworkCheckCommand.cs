/*
 * Decides at construction which registry marker exists under the .NETFramework policy keys and
 * records the result in frameworkState, then stores the command argument. ShouldUse64BitChecks
 * combines process pointer size and OS bitness to choose one of three search paths in
 * DetectFramework. Each path walks the policy subkeys for a value name containing
 * "MSDataAccessComponent" and stops at the first match. A missing key leaves the state at
 * NotChecked. The command description is taken from InstanceHolder1212.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Win32;
namespace Singletons {
    internal class FrameworkCheckCommand : CommandBase<CommandResult>
    {
        /// <summary>
        /// NotChecked is 0, so it equals a field's default value; Found64Bit and Found32Bit record
        /// which search branch found the marker.
        /// </summary>
        private enum FrameworkState
        {
            NotChecked = 0,
            [Obsolete]
            Legacy,
            Found64Bit,
            Found32Bit
        }

        private FrameworkState frameworkState;

        private string commandArgument;

        internal FrameworkCheckCommand(GALVENO.StartupApp.MainViewController controller, string commandArgument)
            : base(controller)
        {
            frameworkState = FrameworkState.NotChecked;
            // Detection runs before commandArgument is assigned, so DetectFramework cannot depend
            // on the argument; an exception thrown by registry access leaves the constructor.
            DetectFramework();

            this.commandArgument = commandArgument;
        }

        public override string GetCmdDescription()
        {
            return InstanceHolder1212.GetDescription();
        }

        private void DetectFramework()
        {
            // Resetting here means a repeated call starts from NotChecked, and every early return
            // below leaves that value in place.
            frameworkState = FrameworkState.NotChecked;

            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one.
            bool is64BitProcess = IntPtr.Size == 8;

            bool use64BitChecks = ShouldUse64BitChecks();
            if (use64BitChecks)
            {
                // For a 64-bit process this branch searches the default view of the v8.0 key, and
                // a match is recorded as Found32Bit.
                if (is64BitProcess)
                {
                    using (RegistryKey root80 = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\.NETFramework\\policy\\v8.0"))
                    {
                    if (root80 == null)
                        return;

                    foreach (string policy80 in root80.GetSubKeyNames())
                    {
                        if (policy80 == "80.000.000.000")
                        {
                            using (RegistryKey version80 = Registry.LocalMachine.OpenSubKey($@"Software\Microsoft\.NETFramework\policy\v8.0\{policy80}\Microsoft.Win32.registry"))
                            {
                            // A missing Microsoft.Win32.registry subkey moves on to the next
                            // policy subkey instead of ending the search.
                            if (version80 == null)
                                continue;

                            foreach (string type in version80.GetValueNames())
                            {
                                // This is a substring test, so any value name that contains the
                                // text counts as a match.
                                if (type.Contains("MSDataAccessComponent"))
                                {
                                    frameworkState = FrameworkState.Found32Bit;
                                    return;
                                }
                            }
                            }
                        }
                    }
                    }
                }
                else
                {
                    // This branch is reached only for a 32-bit process on a 32-bit OS (see
                    // ShouldUse64BitChecks), and RegistryView.Registry64 explicitly asks for the
                    // 64-bit view.
                    var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                    {
                        RegistryKey root90 = hklm.OpenSubKey($@"Software\Microsoft\.NETFramework\policy\v9.0");
                        if (root90 == null)
                            return;

                        foreach (string policy90 in root90.GetSubKeyNames())
                        {
                            if (policy90.Contains("9."))
                            {
                                RegistryKey version90 = hklm.OpenSubKey(@"Software\Microsoft\.NETFramework\policy\v9.0");
                                if (version90 != null)
                                {
                                    foreach (string policygenver90 in version90.GetSubKeyNames())
                                    {
                                        if (policygenver90 == "80.000.000.000")
                                        {
                                            RegistryKey versiongenver90 = hklm.OpenSubKey($@"Software\Microsoft\.NETFramework\policy\v9.0\{policygenver90}\Microsoft.Win32.registry");
                                            if (versiongenver90 != null)
                                            {
                                                foreach (string type in versiongenver90.GetValueNames())
                                                {
                                                    if (type.Contains("MSDataAccessComponent"))
                                                    {
                                                        frameworkState = FrameworkState.Found64Bit;
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // No marker was found in the 64-bit view, so the state stays NotChecked.
                        return;
                    }
                }
                
            }
            else
            {
                // This branch is reached for a 32-bit process on a 64-bit OS and opens the default
                // view of v9.0 with read-subtree permission.
                RegistryKey root = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\.NETFramework\policy\v9.0", RegistryKeyPermissionCheck.ReadSubTree);
                if (root == null)
                    return;
                foreach (string v90 in root.GetSubKeyNames())
                {
                    // The v9.0 subkey only decides whether to search; the marker itself is looked
                    // up under v8.0, and a match is recorded as Found64Bit.
                    if (v90.Contains("9."))
                    {
                        RegistryKey root80 = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\.NETFramework\\policy\\v8.0");
                        if (root80 != null)
                        {
                            foreach (string policy80 in root80.GetSubKeyNames())
                            {
                                if (policy80 == "80.000.000.000")
                                {
                                    RegistryKey version80 = Registry.LocalMachine.OpenSubKey($@"Software\Microsoft\.NETFramework\policy\v8.0\{policy80}\Microsoft.Win32.registry");
                                    if (version80 != null)
                                    {
                                        foreach (string type in version80.GetValueNames())
                                        {
                                            if (type.Contains("MSDataAccessComponent"))
                                            {
                                                frameworkState = FrameworkState.Found64Bit;
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns true for a 64-bit process (8 * 8 = 64) and for a 32-bit process on a 32-bit OS
        /// (4 * 8 = 32, so !false). Returns false for a 32-bit process on a 64-bit OS and for any
        /// other pointer size.
        /// </summary>
        private bool ShouldUse64BitChecks()
        {
            if ((IntPtr.Size * 8) != 32)
            {
                if ((IntPtr.Size * 8) == 64)
                {
                    return true;
                }
            }
            else
            {
                return !Environment.Is64BitOperatingSystem;
            }
            return false;
        }

        /// <summary>
        /// This static logger is created once when the type initializes, with the name
        /// "IdeaLoggerName.Import" and default creation options.
        /// </summary>
        private static PrideZa.Diagnostics.IIdeaLogger logger
            = PrideZa.Diagnostics.IdeaLogManager.GetLogger("IdeaLoggerName.Import", default(PrideZa.Diagnostics.LoggerCreationOptions));
    }
}
