/*
 * Locates, launches and classifies the companion executables that sit beside this assembly. A
 * Module value is mapped to an exe name, then to a full path in the assembly's own directory, then
 * to a ProcessStartInfo that StartProcess launches while showing a wait cursor and polling briefly
 * for a main window. RunProcessAsAdmin instead starts a given path elevated and blocks until it
 * exits. In the other direction, file names are mapped back to a Module by extension, and sets of
 * modules become an open-file dialog filter string, where the RFEM entry depends on a scan of the
 * registry's uninstall entries. Launch failures are logged and shown in a message box rather than
 * thrown to the caller.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Input;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ViewModels
{
	/// <summary>
	/// Stateless apart from the static exe names and the logger, so every member can be called from
	/// anywhere without setup.
	/// </summary>
	internal static class ProcessHelper
    {
      
        /// <summary>
        /// Bare file names, not paths; GetModulePath resolves each against GetMainDirectory, so the
        /// executables must sit in the same folder as this assembly.
        /// </summary>
        private static string RCS = "RCS.exe";
        private static string Beam = "Beam.exe";
        private static string Column = "Column.exe";
        private static string Frame = "Frame.exe";
        private static string Idea = "prideza.com-yazilim.exe";
        private static string GCSS = "GCSS.exe";
        private static string Slab = "Slab.exe";
        private static string Corbel = "Corbel.exe";
        private static string Detail = "Detail.exe";
        private static string Connection = "Connection.exe";
        private static string Member = "Member.exe";
        private static string InstallLink = "LicenseTool.exe";
        private static string Checkbot = "CheckbotGui.exe";

        /// <summary>
        /// Shared by all methods; every launch attempt and failure is written here before any
        /// message box is shown.
        /// </summary>
        private static Diagnostics.IIdeaLogger ideaLogger = Diagnostics.LogManager.GetLogger(nameof(ProcessHelper), default(Diagnostics.LoggerCreationOptions));
        /// <summary>
        /// Uses the location of the assembly containing this class, not the current working
        /// directory, so the result does not change if the process changes its working directory.
        /// </summary>
        internal static string GetMainDirectory()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Translates a module into the exe that handles it; several modules share one executable,
        /// and callers treat a null result as "this module has no launchable program".
        /// </summary>
        private static string GetExeFileName(Module module)
        {
            switch (module)
            {
                case Module.Rcs: return RCS;
                case Module.Beam: return Beam; 
                case Module.Column: return Column;
                case Module.Frame: return Frame;
                case Module.Gcss: return GCSS;
                case Module.Slab: return Slab;
                case Module.Corbel: return Corbel;
                case Module.Detail: return Detail;
                case Module.Connection: return Connection;
                case Module.Member: return Member;
                case Module.Checkbot: return Checkbot;
                // BIM and every import variant are handled by the same executable, so they all
                // resolve to the same path and differ only in the arguments the caller passes.
                case Module.Bim:
                case Module.ImportAxis:
                case Module.ImportMidasCivil: 
                case Module.ImportMidasGen: 
                case Module.ImportRFEM: 
                case Module.ImportNexis:
                case Module.ImportSEN:
                case Module.ImportCommon:
                case Module.ImportRobot:
                case Module.ImportSAP2000:
                    return Idea; 
                case Module.InstallLink: return InstallLink;
                // Any enum value without a case above ends up here, which makes GetModulePath and
                // CreateProcessInfo return null for it.
                default: return null;
            }
        }

        /// <summary>
        /// Returns null only when the module has no exe name; the file itself is not checked, so a
        /// non-null path may still point to a missing file.
        /// </summary>
        internal static string GetModulePath(Module module)
        {
            string mainDirectory = GetMainDirectory();
            string exeName = GetExeFileName(module);
            if (string.IsNullOrEmpty(exeName))
                return null;

            // For example, with the assembly in C:\App and Module.Beam this yields
            // C:\App\Beam.exe.
            string exePath = Path.Combine(mainDirectory, exeName);

            return exePath;
        }

        /// <summary>
        /// Combines the name lookup with a file-system check, giving false both for modules without
        /// an exe and for exes that are not on disk.
        /// </summary>
        internal static bool IsModulePathExist(Module module)
        {
            string modulePath = GetModulePath(module);
            if (string.IsNullOrEmpty(modulePath))
                return false;

            return File.Exists(modulePath);
        }
        /// <summary>
        /// Returns null for modules without an exe, so callers must check before passing the result
        /// to StartProcess.
        /// </summary>
        internal static ProcessStartInfo CreateProcessInfo(Module module, string args)
        {
            string modulePath = GetModulePath(module);
            if (modulePath == null)
                return null;
           
            var startInfo = new ProcessStartInfo(modulePath, args);
            // Only the no-argument case forces UseShellExecute off; when arguments are given the
            // property is left at its default.
            if (string.IsNullOrEmpty(args))
            {
                startInfo.UseShellExecute = false;
            }
            return startInfo;
        }

        /// <summary>
        /// Expects a non-null start info from CreateProcessInfo. It blocks the calling thread for
        /// up to about five seconds while waiting for the new process to show a window, and never
        /// throws to the caller because every exception ends in the catch below.
        /// </summary>
        internal static void StartProcess(ProcessStartInfo pi)
        {
            ideaLogger.Info(string.Format("Process start {0}", pi.FileName), null);

            // Saved so the finally block can put back whatever override was active before,
            // including none.
            Cursor oldCursor = Mouse.OverrideCursor;

            try
            {
                // Mouse.OverrideCursor is WPF input state, so it applies to the whole application
                // until the finally block restores it.
                Mouse.OverrideCursor = Cursors.Wait;

                Process proc = Process.Start(pi);

                try
                {
                    ideaLogger.Info(string.Format("Process ID {0}", proc.Id), null);

                    // Bounds the wait: 50 polls of 100 ms each give roughly five seconds before
                    // giving up on the window.
                    int safetyCounter = 0;

                    // Stops as soon as a main window appears, the process exits, or the counter
                    // reaches 50, whichever comes first.
                    while ((proc.MainWindowHandle == IntPtr.Zero) && (proc.HasExited == false) && (safetyCounter < 50))
                    {
                        safetyCounter++;
                        System.Threading.Thread.Sleep(100);
                    }

                    // An exit within the polling window counts as a failed start; the exception
                    // raised here is caught by the outer catch, which logs it and shows its
                    // message to the user.
                    if (proc.HasExited)
                    {
                        int exitCode = proc.ExitCode;
                        ideaLogger.Info(string.Format("Process {0} {1} exited unexpectedly with exit code {2}.", pi.FileName, pi.Arguments, exitCode), null);
                        throw new Exception($"Process module exited unexpectedly with exit code {exitCode}.");
                    }

                    // Reaching here with no window means the timeout expired while the process was
                    // still running; this is only logged and the process is left running.
                    if (proc.MainWindowHandle == IntPtr.Zero)
                    {
                        ideaLogger.Info(string.Format("Process {0} {1} failed to start within expected time", pi.FileName, pi.Arguments), null);
                    }
                    else
                    {
                        ideaLogger.Info("Process main window handler", null);
                    }
                }
                finally
                {
                    // Disposing releases this Process object's resources only; the started program
                    // keeps running independently.
                    if (proc != null)
                    {
                        proc.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches both failures from Process.Start itself, such as a missing file, and the
                // unexpected-exit exception thrown above.
                ideaLogger.Error(string.Format("Process {0} failed", pi.FileName), ex, null);

                MessageBox.Show(ex.Message, Multilanguage.Resources.messageTitleConnectionFailed, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Runs on success and failure alike, so the wait cursor never stays stuck after a
                // launch attempt.
                Mouse.OverrideCursor = oldCursor;
            }
        }

        /// <summary>
        /// Unlike StartProcess, this takes a raw path rather than a Module and waits for the
        /// started program to exit, so the caller is blocked for the program's whole run.
        /// </summary>
        public static void RunProcessAsAdmin(string path, string parameters)
        {
            ideaLogger.Info(string.Format("Process as admin start {0}", path), null);
       
            try
            {

                // UseShellExecute must be true for a verb to be honoured, and the runas verb asks
                // Windows to start the program elevated, which normally shows a consent prompt.
                ProcessStartInfo proc = new ProcessStartInfo();
                proc.UseShellExecute = true;
                proc.WorkingDirectory = GetMainDirectory();
                proc.FileName = path;
                proc.Verb = "runas";
                proc.Arguments = parameters;
                proc.CreateNoWindow = true;
                // Blocks until the elevated program ends; any exception from starting it goes to
                // the catch below.
                Process.Start(proc).WaitForExit();
            }
            catch (Exception ex)
            {
                // Only the Win32 error for a cancelled operation is treated as a cancelled wait. It is logged as info
                // without a message box. Every other failure is logged as an error and shown to
                // the user.
                if ((ex as System.ComponentModel.Win32Exception)?.NativeErrorCode == 1223)
                {
                    ideaLogger.Info(string.Format("Failed to run {0} as admin because wait cancelled", path), ex, null);
                }
                else
                {
                    ideaLogger.Error(string.Format("Failed to run {0} as admin", path), ex, null);
                    MessageBoxResult res = MessageBox.Show(ex.Message, Multilanguage.Resources.messageTitleConnectionFailed, MessageBoxButton.OK, MessageBoxImage.Error);
                }

                return;
            }

        }

        /// <summary>
        /// Builds a filter string for an open-file dialog, where entries are separated by "|". For
        /// example, with all false and modules Beam, Beam, Slab, Distinct keeps Beam and Slab, and
        /// the result is FilterBeam followed by "|" and FilterSlab.
        /// </summary>
        internal static string CreateFileFilters(IEnumerable<Module> modules, bool all)
        {
            string fileFilters = string.Empty;
            // When requested, the project filter always comes first, before any module-specific
            // filter.
            if(all)
            {
                fileFilters = CommonResourceStrings.FilterProject;
            }

            // Distinct removes repeated modules so the same filter is not added twice; the order
            // of first appearance is kept.
            foreach (var module in modules.Distinct())
            {
                string curentFilter = string.Empty;

                switch (module)
                {
                    case Module.Rcs:
                        curentFilter = Multilanguage.Resources.FilterRcs;
                        break;
                    case Module.Beam:
                        curentFilter = Multilanguage.Resources.FilterBeam;
                        break;
                    case Module.Column:
                        curentFilter = Multilanguage.Resources.FilterColumn;
                        break;
                    case Module.Frame:
                        curentFilter = Multilanguage.Resources.FilterFrame;
                        break;
                    case Module.Gcss:
                        curentFilter = Multilanguage.Resources.FilterGcss;
                        break;
                    case Module.Slab:
                        curentFilter = Multilanguage.Resources.FilterSlab;
                        break;
                    case Module.Corbel:
                        curentFilter = Multilanguage.Resources.FilterCorbel;
                        break;
                    case Module.Detail:
                        curentFilter = Multilanguage.Resources.FilterDetail;
                        break;
                    case Module.Connection:
                        curentFilter = Multilanguage.Resources.FilterConection;
                        break;
                    case Module.Bim:
                        curentFilter = Multilanguage.Resources.FilterBim;
                        break;
                    case Module.ImportAxis:
                        curentFilter = Multilanguage.Resources.FilterAxis;
                        break;
                    case Module.ImportMidasCivil:
                        curentFilter = Multilanguage.Resources.FilterMidasCivil;
                        break;
                    case Module.ImportMidasGen:
                        curentFilter = Multilanguage.Resources.FilterMidasGen;
                        break;
                    case Module.ImportNexis:
                        curentFilter = Multilanguage.Resources.FilterNexis32;
                        break;
                    case Module.ImportRFEM:
                        // The RFEM filter depends on what is installed: rf4 selects the RFEM 4
                        // filter, either RFEM 5 value selects the RFEM 5 filter, and none leaves
                        // the filter empty, so RFEM then adds nothing.
                        var rfemVersion = DetectInstaledVersionRFEM();
                        if(rfemVersion == RfemVersion.rf4)
                        {
                            curentFilter = Multilanguage.Resources.FilterRFEM4;
                        }
                        else if(rfemVersion == RfemVersion.rf5_32 || rfemVersion == RfemVersion.rf5_64)
                        {
                            curentFilter = Multilanguage.Resources.FilterRFEM5;
                        }
                        break;
                    case Module.ImportSEN:
                        curentFilter = Multilanguage.Resources.FilterSENexis;
                        break;
                    case Module.ImportSAP2000:
                        curentFilter = Multilanguage.Resources.FilterSAP2000;
                        break;
                    case Module.ImportRobot:
                        curentFilter = Multilanguage.Resources.FilterRobot;
                        break;
                    case Module.ImportCommon:
                        curentFilter = Utils.ImportedModelFileFilter.CreateOpenFileDialogFilterTextFromExtensions(Utils.ImportedModelFileFilter.SupportedFileExtensions, false);
                        break;
                }

                // Modules without a case above, such as Member, Checkbot or InstallLink, and RFEM
                // with nothing detected, leave the filter empty and are skipped, so no stray
                // separator is added.
                if (!string.IsNullOrEmpty(curentFilter))
                {
                    if (!string.IsNullOrEmpty(fileFilters))
                    {   
                        fileFilters += "|";
                    }

                    fileFilters += curentFilter;
                }
            }

            return fileFilters;
        }

        /// <summary>
        /// Returns null for a null or empty name, a name without a matching extension, or a path
        /// ending in a directory separator, since Path.GetFileName then yields an empty string.
        /// </summary>
        internal static Module? GetModuleFromFileName(string fileName)
        {
            string name = Path.GetFileName(fileName);

            // Path.GetExtension includes the leading dot, so each extension constant is compared
            // against a string such as ".abc", and EndsWith is case-sensitive.
            if (!string.IsNullOrEmpty(name))
            {
                string fileExtension = Path.GetExtension(name);

                // The checks run in this fixed order and the first match wins, so if one constant
                // ended with another, moving a branch would change which module is returned.
                if (fileExtension.EndsWith(Extensions.Rcs32) || (fileExtension.EndsWith(Extensions.Rcs64)))
                {
                    return Module.Rcs;
                }
                else if (fileExtension.EndsWith(Extensions.Beam))
                {
                    return Module.Beam;
                }
                else if (fileExtension.EndsWith(Extensions.Column))
                {
                    return Module.Column;
                }
                else if (fileExtension.EndsWith(Extensions.Frame))
                {
                    return Module.Frame;
                }
                else if (fileExtension.EndsWith(Extensions.Gcss))
                {
                    return Module.Gcss;
                }
                else if (fileExtension.EndsWith(Extensions.Slab))
                {
                    return Module.Slab;
                }
                else if (fileExtension.EndsWith(Extensions.Corbel))
                {
                    return Module.Corbel;
                }
                else if (fileExtension.EndsWith(Extensions.Detail))
                {
                    return Module.Detail;
                }
                else if (fileExtension.EndsWith(Extensions.Connection))
                {
                    return Module.Connection;
                }
                else if (fileExtension.EndsWith(Extensions.Bim))
                {
                    return Module.Bim;
                }
                else if (fileExtension.EndsWith(Extensions.Axis))
                {
                    return Module.ImportAxis;
                }
                else if (fileExtension.EndsWith(Extensions.MidasCivil))
                {
                    return Module.ImportMidasCivil;
                }
                else if (fileExtension.EndsWith(Extensions.MidasGen))
                {
                    return Module.ImportMidasGen;
                }
                else if (fileExtension.Length >= 3 && fileExtension.Substring(0, 3).EndsWith(Extensions.RFEM))
                {
                    return Module.ImportRFEM;
                }
                else if (fileExtension.EndsWith(Extensions.Nexis))
                {
                    return Module.ImportNexis;
                }
                else if (fileExtension.EndsWith(Extensions.SEN))
                {
                    return Module.ImportSEN;
                }
                else if (fileExtension.EndsWith(Extensions.Robot))
                {
                    return Module.ImportRobot;
                }
                else if (fileExtension.EndsWith(Extensions.SAP2000))
                {
                    return Module.ImportSAP2000;
                }
   
            }
          
            // Reached both for unrecognised extensions and for empty file names.
            return null;
        }

        /// <summary>
        /// Result of the registry scan below; none means no matching uninstall entry was found, and
        /// CreateFileFilters then omits the RFEM filter.
        /// </summary>
        internal enum RfemVersion
        {
            none,
            rf4,
            rf5_32,
            rf5_64,
        }
        
        /// <summary>
        /// Scans the subkey names under the machine-wide Uninstall key and returns as soon as a
        /// matching name is found, so when several entries match, the first one enumerated decides
        /// the result. The branch taken depends on both the OS and the current process bitness.
        /// </summary>
        internal static RfemVersion DetectInstaledVersionRFEM()
        {
            RfemVersion rfemVersion = RfemVersion.none;
            // A pointer size of 8 bytes means this process runs as 64-bit.
            bool is64BitProcess = (IntPtr.Size == 8);

            // The 64-bit branch also covers a 32-bit process on 64-bit Windows, which is why
            // process bitness is checked separately inside it.
            if (OS64Bits())
            {
                //64 bit architecture

                if (is64BitProcess)
                {
                    //Process 64 bit
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall");
                    if (key == null)
                    {
                        return rfemVersion;
                    }

                    // Each name containing "RFEM 5" is reopened by full path to confirm the key
                    // can be read; in this branch rf5_64 is the only value found, otherwise none
                    // is returned.
                    foreach (string subkey in key.GetSubKeyNames())
                    {
                        if (subkey.Contains("RFEM 5"))
                        {
                            if (Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + subkey + "") != null)
                            {
                                rfemVersion = RfemVersion.rf5_64;
                                return rfemVersion;
                            }
                        }
                    }
                    return rfemVersion;
                    
                }
                else
                {
                    //Process 32 bit
                    var key64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                                                    RegistryView.Registry64);
                    // The key comes from the explicitly opened 64-bit view, because a 32-bit
                    // process reading HKLM normally lands in the redirected 32-bit view and would
                    // miss entries written for 64-bit programs.
                    RegistryKey uninstallkey = key64.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall");
                    
                    if (uninstallkey == null)
                    {
                        return rfemVersion;
                    }
                    else
                    {
                        string[] subkeys = uninstallkey.GetSubKeyNames();
                        // Each subkey is tested in enumeration order, first for a name containing
                        // "RFEM 5", then for a name starting with "RFEM 6".
                        foreach (string subkey in subkeys)
                        {
                            if (subkey.Contains("RFEM 5"))
                            {
                                if (key64.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + subkey + "") != null)
                                {
                                    rfemVersion = RfemVersion.rf4;
                                    return rfemVersion;
                                }
                            }

                            // For an RFEM 6 entry, the Uninstall key is read again and searched
                            // for an RFEM 5 entry, which returns rf5_32 if one is found.
                            if (subkey.StartsWith("RFEM 6"))
                            {
                                RegistryKey key = key64.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall");
                                if (key != null)
                                {
                                    foreach (string subSubkey in key.GetSubKeyNames())
                                    {
                                        if (subSubkey.Contains("RFEM 5"))
                                        {
                                            if (key64.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + subSubkey + "") != null)
                                            {
                                                rfemVersion = RfemVersion.rf5_32;
                                                return rfemVersion;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        return rfemVersion;
                    }
                }
            }
            else 
            {
                
                // 32 bit architecture 
                RegistryKey uninstallkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", RegistryKeyPermissionCheck.ReadSubTree);
                if (uninstallkey == null)
                {
                    return rfemVersion;
                }

                string[] subkeys = uninstallkey.GetSubKeyNames();
                // Same checks as the 32-bit-process branch above, but against the default registry
                // view, which on 32-bit Windows is the only view.
                foreach (string subkey in subkeys)
                {
                    if (subkey.Contains("RFEM 5"))
                    {
                        if (Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + subkey + "") != null)
                        {
                            rfemVersion = RfemVersion.rf4;
                            return rfemVersion;
                        }
                    }

                    if (subkey.StartsWith("RFEM 6"))
                    {
                        RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall");
                        if (key != null)
                        {
                            foreach (string subSubkey in key.GetSubKeyNames())
                            {
                                if (subSubkey.Contains("RFEM 5"))
                                {
                                    if (Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + subSubkey + "") != null)
                                    {
                                        rfemVersion = RfemVersion.rf5_32;
                                        return rfemVersion;
                                    }
                                }
                            }
                        }
                    }
                }
                return rfemVersion;
            }
        }
        /// <summary>
        /// A 64-bit process can only run on 64-bit Windows. For a 32-bit process, the
        /// ProgramFiles(x86) variable is set only on 64-bit Windows, so its presence identifies the
        /// OS. Any other pointer size returns false.
        /// </summary>
        private static Boolean OS64Bits()
        {
            switch (IntPtr.Size * 8)
            {
                case 32:
                    return !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ProgramFiles(x86)"));
                case 64:
                    return true;
                default:
                    return false;
            }
        }
    }
}
