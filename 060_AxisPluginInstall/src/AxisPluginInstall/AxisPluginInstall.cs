/*
 * Installs plugin support into a host application's installation directory, which it finds through
 * the registry, and removes that support again. InstallAxisSupport stores the directory in the
 * static AxisDirectory and clears any earlier install with RemoveAxisSupport. When the OS and
 * drive formats allow it, it then symlinks the source directory, Pictures and the plugin and
 * add-on files. After that it copies the files listed in an INI file and runs the host executable
 * with /regserver. The static useSymlinks flag is set by the constructor, may be cleared during
 * install, and controls which INI entries are copied. CommandLineArgument is a plain name/value
 * pair.
 */
namespace AxisPluginInstall
{
    using Extensions;
    using PrideZa.Diagnostics;
    using Microsoft.Win32;
    using Org.Mentalis.Files;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;

    internal class AxisPluginInstall
    {
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("axisplugininstall.install");
        private static string AxisVMRootIniFileName = "AxisVMRoot.ini";
        private static string IdeaSubDirectoryName = "Idea_x64";

        public static string PluginsSubDirectoryName = "Plugins";

        private static string AddOnsSubdirectoryName = "AddOns";

        /// <summary>
        /// CreateSymLinks links these into AddOns, and RemoveAxisSupport deletes them from there.
        /// </summary>
        private static List<string> CSSAddOnFileNames = new List<string>()
        {
            "IdeaCssAddOn_x64.dll"
        };

        private static string AxisSupportFileName = "AxisSupport.dll";

        private static string PicturesSubdirectoryName = "Pictures";

        /// <summary>
        /// Each entry of this INI section has the form "target=SectionA,SectionB": the target
        /// subdirectory, then the source sections whose numbered entries are copied into it.
        /// </summary>
        private static string TargetsSectionName = "targets_x64";

        /// <summary>
        /// InstallAxisSupport sets this before anything else. CopyFilesToAxisRoot and
        /// RunAxisRegistration read it, so calling them first sees null.
        /// </summary>
        private static string AxisDirectory;

        /// <summary>
        /// Static, so each new instance overwrites it for every other instance. InstallAxisSupport
        /// can also set it to false when the drives do not support links.
        /// </summary>
        private static bool useSymlinks = true;

        /// <summary>
        /// Passed as dwFlags when the link target is a directory. File links pass 0.
        /// </summary>
        private static int SYMLINK_FLAG_DIRECTORY = 0x1;

        /// <summary>
        /// SetLastError lets CreateSymLink read the Win32 error through Marshal.GetLastWin32Error
        /// when this returns false.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CreateSymbolicLink(string lpSymlinkFileName, string lpTargetFileName, int dwFlags);

        /// <summary>
        /// Older plugin names. RemoveAxisSupport deletes them from Plugins, but they are never
        /// linked.
        /// </summary>
        public List<string> PluginFileNamesToDelete = new List<string> { "IDEASMemberSystemsPlugin_x64.dll", "IDEAConnectionSystemsPlugin_x64.dll" };
        /// <summary>
        /// Each name is linked into Plugins only if it exists in the source directory. All of them
        /// are deleted on removal.
        /// </summary>
        public List<string> PluginFileNames = new List<string> { "IdeaTendonPlugin_x64.dll", "IDEABeamSystemsPlugin_x64.dll", "SyneLinIxvolixSystemPluginAxisVM_x64.dll", "PellaVel_x64.dll" };

        public AxisPluginInstall(bool is64bitSupp, bool enableSL)
        {
            // Writes the shared static flag, so the last constructed instance decides the mode.
            useSymlinks = enableSL;
        }

        /// <summary>
        /// Create symlink to IDEA share
        /// </summary>
        public void InstallAxisSupport(string sourceDirectory)
        {
            // Throws if neither registry key yields a directory, so nothing is removed or
            // installed.
            AxisDirectory = GetAxisInstallationDirectory();
            // Clears earlier links and plugin files first. CreateSymbolicLink fails when the link
            // path already exists, so without this a reinstall would throw.
            RemoveAxisSupport();
            ideaLogger.LogInformation(string.Concat("usesymlikns before CanUseSymlinks is ", useSymlinks.ToString(), "."), null);
            if (useSymlinks)
            {
                // Compares the roots of both paths. For example, "C:\Apps\Host\" loses its
                // trailing backslash and gives "C:\".
                string[] pathRoot = new string[] { Path.GetPathRoot(AxisDirectory.RemoveEndBSlash()), Path.GetPathRoot(sourceDirectory.RemoveEndBSlash()) };
                // If either drive is not NTFS, or the OS major version is below 6, install falls
                // back to plain copying. Because the flag is static, it stays false afterwards.
                useSymlinks = CanUseSymLinks(pathRoot);
                ideaLogger.LogInformation(string.Concat("usesymlikns after CanUseSymlinks is ", useSymlinks.ToString(), "."), null);
                if (useSymlinks)
                {
                    CreateSymLinks(AxisDirectory, sourceDirectory);
                }
            }
            // Runs in both modes. With links, entries containing a backslash are skipped, so only
            // flat file names are copied.
            CopyFilesToAxisRoot(sourceDirectory, AxisVMRootIniFileName);
            // Registration comes last, after every file and link is in place.
            RunAxisRegistration();
        }

        /// <summary>
        /// Copies the config file next to the host executable, then walks the targets section of
        /// the INI file. For each source section it reads keys "0", "1", "2"… and passes the
        /// collected names to CopyFiles.
        /// </summary>
        private static void CopyFilesToAxisRoot(string sourceDirectory, string iniFileName)
        {
            // Copy the app.config file of AxisVM back since application must know we have custom menu.
            string sourceConfigDirectory = Path.Combine(sourceDirectory, "AxisVM_x64.exe.config");
            string axisConfigPath = Path.Combine(AxisDirectory, "AxisVM_x64.exe.config");

            ideaLogger.LogInformation(string.Concat("Copying file '", sourceConfigDirectory, "' to '", axisConfigPath, "'."), null);
            // Overwrites an existing config file in the install directory.
            File.Copy(sourceConfigDirectory, axisConfigPath, true);

            string configIniFullFileName = Path.Combine(sourceDirectory, iniFileName);
            ideaLogger.LogDebug("Loading init file '" + configIniFullFileName + "'.", null);

            IniReader iniFile = new IniReader(configIniFullFileName);
            List<string> fileNames;
            List<string> copyListEntryMissingFiles = new List<string>();

            ideaLogger.LogDebug("Reading section '" + TargetsSectionName + "' from init file '" + configIniFullFileName + "'.", null);
            string[] targets = iniFile.ReadSection(TargetsSectionName);
            ideaLogger.LogDebug(string.Format("Read {0} targets from section '{1}' of init file '{2}'.", targets.Count(), TargetsSectionName, configIniFullFileName), null);

            foreach (string t in targets)
            {
                if (string.IsNullOrEmpty(t))
                {
                    throw new Exception("Item in targets list is null or empty");
                }

                ideaLogger.LogTrace("Processing target definition '" + t + "'.", null);
                // Rejects entries without '=' and entries that start with it. An entry like "=A"
                // would otherwise produce an empty target directory.
                if (t.IndexOf("=") <= 0)
                {
                    throw new Exception("Item '" + t + "' does not contain '=' separator.");
                }

                // For example, "Plugins=Files1,Files2" gives the target "Plugins" and the source
                // sections "Files1" and "Files2".
                string[] ts = t.Split(new Char[] { '=' }); // targets
                string targetDirectory = ts[0];
                string[] sourceSections = ts[1].Split(new Char[] { ',' });
                ideaLogger.LogTrace(string.Format("Target definition '{0}': subdirectory = '{1}', {2} source sections.", t, targetDirectory, sourceSections.Length), null);
                foreach (string sourceSection in sourceSections)
                {
                    ideaLogger.LogTrace("Processing source section '" + sourceSection + "'.", null);
                    // A new list per source section, so each section is copied by its own
                    // CopyFiles call into the same target.
                    fileNames = new List<string>();
                    bool end = false;
                    int i = 0;
                    // Keys must be consecutive from "0". The first missing or empty value ends the
                    // section, so with keys 0, 1 and 3, key 3 is never read.
                    while (!end)
                    {
                        string s = iniFile.ReadString(sourceSection, i.ToString());
                        if (string.IsNullOrEmpty(s))
                        {
                            end = true;
                        }
                        else
                        {

                            // In symlink mode any entry with a subpath is left out of the copy.
                            if (useSymlinks && s.IndexOf("\\") > -1)
                            {
                                ideaLogger.LogTrace(string.Format("#{0}: skipping file '{1}'.", i, s), null);
                            }
                            else
                            {
                                // "dummy.file" is a placeholder value and is never copied.
                                if (s != "dummy.file")
                                {
                                    ideaLogger.LogTrace(string.Format("#{0}: Adding file to copy '{1}'.", i, s), null);
                                    fileNames.Add(s);
                                }
                                else
                                {
                                    ideaLogger.LogTrace(string.Format("#{0}: Skipping dummy file.", i), null);
                                }
                            }
                        }
                        i++;
                    }
                    string fileSourceSection = sourceSection;
                    // Any target name containing "root" in any letter case, such as "Root" or
                    // "rootdir", maps to the install directory itself.
                    if (targetDirectory.IndexOf("root", StringComparison.InvariantCultureIgnoreCase) > -1) targetDirectory = "";
                    CopyFiles(fileNames, sourceDirectory, Path.Combine(AxisDirectory.AddEndBSlash(), targetDirectory));
                }
            }
        }

        /// <summary>
        /// Turns a false return from the native call into a Win32Exception that carries the last
        /// Win32 error code and both paths.
        /// </summary>
        private void CreateSymLink(string linkPath, string targetPath, int dwFlags)
        {
            ideaLogger.LogDebug(string.Format("Creating symbolic link '{0}' targeting to '{1}' with flags {2}.", linkPath, targetPath, dwFlags), null);
            bool retCreateSymbolicLink = CreateSymbolicLink(linkPath, targetPath, dwFlags);
            if (!retCreateSymbolicLink) throw new Win32Exception(Marshal.GetLastWin32Error(), "Creation of symbolic link '" + linkPath + "' targeting to '" + targetPath + "' failed.");
        }

        /// <summary>
        /// The AxisDirectory parameter hides the static field of the same name. The order is:
        /// directory link, Pictures link, real Plugins and AddOns directories, then the file links
        /// inside them.
        /// </summary>
        private void CreateSymLinks(string AxisDirectory, string ideaDirectory)
        {
            ideaLogger.LogDebug("Creating symbolic link to IDEA directory.", null);
            // Idea_x64 becomes a directory link to the whole source directory. RemoveAxisSupport
            // must have deleted any earlier one, or this throws.
            CreateSymLink(Path.Combine(AxisDirectory.AddEndBSlash(), IdeaSubDirectoryName), ideaDirectory, SYMLINK_FLAG_DIRECTORY);


            // Create symlink to Pictures (for buttons)
            string axisShareDirectory = Path.Combine(AxisDirectory.AddEndBSlash(), PicturesSubdirectoryName);
            string ideaPicturesDirectory = Path.Combine(ideaDirectory.AddEndBSlash(), PicturesSubdirectoryName);
            // An existing Pictures directory is left as it is and is not replaced by a link.
            if (!Directory.Exists(axisShareDirectory))
            {
                ideaLogger.LogDebug("Axis Pictures directory '" + axisShareDirectory + "' does not exist. Creating link to target '" + ideaPicturesDirectory + "'.", null);
                CreateSymLink(axisShareDirectory, ideaPicturesDirectory, SYMLINK_FLAG_DIRECTORY);
            }
            else
            {
                ideaLogger.LogTrace("Axis Pictures directory '" + axisShareDirectory + "' already exists.", null);
            }

            // Create AxisVM share\Plugins directory
            string axisSharePluginDir = Path.Combine(AxisDirectory.AddEndBSlash(), PluginsSubDirectoryName);
            try
            {
                ideaLogger.LogDebug("Creating Axis Plugins directory '" + axisSharePluginDir + "'.", null);
                // Plugins and AddOns are real directories, so other plugins can live beside the
                // linked files. CreateDirectory does nothing if they already exist.
                Directory.CreateDirectory(axisSharePluginDir);
            }
            catch (Exception e)
            {
                throw new Exception("Creation of the Axis Plugins directory '" + axisSharePluginDir + "' failed.", e);
            }

            // Create AxisVM share\Addons directory
            string axisShareAddOnDir = Path.Combine(AxisDirectory.AddEndBSlash(), AddOnsSubdirectoryName);
            try
            {
                Directory.CreateDirectory(axisShareAddOnDir);
            }
            catch (Exception e)
            {
                throw new Exception("Creation of Addons directory '" + axisShareAddOnDir + "' failed.", e);
            }

            // Create symlinks to plugin files
            foreach (string fileName in PluginFileNames)
            {
                string linkPath = Path.Combine(AxisDirectory.AddEndBSlash(), PluginsSubDirectoryName, fileName);
                string targetPath = Path.Combine(ideaDirectory, fileName);
                // Plugins missing from the source are skipped, so only the files present get
                // links.
                if (!File.Exists(targetPath))
                {
                    ideaLogger.LogDebug("Idea plugin file '" + targetPath + "' does not exist. Skipping it's installation.", null);
                    continue;
                }
                ideaLogger.LogDebug("Creating symbolic link to Idea plugin file '" + linkPath + " targeting to '" + targetPath + "'.", null);
                CreateSymLink(linkPath, targetPath, 0);
            }
            // Unlike the plugin loop, there is no existence check here: a link is requested for
            // every add-on name.
            foreach (string fileName in CSSAddOnFileNames)
            {
                string linkPath = Path.Combine(AxisDirectory.AddEndBSlash(), AddOnsSubdirectoryName, fileName);
                string targetPath = Path.Combine(ideaDirectory, fileName);
                ideaLogger.LogDebug("Creating symbolic link to Idea CSS file '" + linkPath + " targeting to '" + targetPath + "'.", null);
                CreateSymLink(linkPath, targetPath, 0);
            }
        }

        /// <summary>
        /// Starts the host executable with /regserver and blocks until it exits. A nonzero exit
        /// code throws with the code in the message. AxisDirectory must already be set.
        /// </summary>
        internal static void RunAxisRegistration()
        {

            string regSvc = Path.Combine(AxisDirectory, "AxisVM_x64.exe");
            if (!File.Exists(regSvc))
            {
                throw new Exception("Cannot register AxisVM, file '" + regSvc + "' does not exist.");
            }
            string parameters = "/regserver";

            ProcessStartInfo startInfo = new ProcessStartInfo(regSvc, parameters);
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.CreateNoWindow = true;
            // Process.Start honours CreateNoWindow only when UseShellExecute is false.
            startInfo.UseShellExecute = false;
            using (Process p = new Process())
            {
                p.StartInfo = startInfo;
                ideaLogger.LogDebug("Registering AxisVM COM using '" + regSvc + "' with parameters '" + parameters + "'.", null);
                p.Start();
                // Waits with no timeout, so install does not return until the registration process
                // ends.
                p.WaitForExit();
                if (p.ExitCode != 0)
                {
                    throw new Exception(string.Format("Registration of AxisVM COM using '{0}' with parameters '{1}' failed with error code {2}.", regSvc, parameters, p.ExitCode));
                }
                else
                {
                    ideaLogger.LogInformation("Successfully registered AxisVM COM.", null);
                }
            }
        }

        /// <summary>
        /// Best effort: each failed delete is only logged. The outer catch also swallows a failed
        /// directory lookup, so this method never throws.
        /// </summary>
        public void RemoveAxisSupport()
        {
            try
            {
                List<string> pathsToDelete = new List<string> { AxisSupportFileName };
                pathsToDelete.AddRange(PluginFileNames);
                pathsToDelete.AddRange(PluginFileNamesToDelete); // old plugin names
                string axisShareDirectory = GetAxisInstallationDirectory();
                // Removes the Idea_x64 link or directory first, recursively.
                TryToRemoveDirectory(Path.Combine(axisShareDirectory.AddEndBSlash(), IdeaSubDirectoryName), true);

                // remove files from addons dir
                foreach (string f in CSSAddOnFileNames)
                {
                    string filePath = Path.Combine(axisShareDirectory.AddEndBSlash(), AddOnsSubdirectoryName, f);
                    try
                    {
                        // File.Delete does nothing for a missing file, but throws if the folder is
                        // missing. That exception is caught and logged.
                        File.Delete(filePath);
                    }
                    catch (Exception e)
                    {
                        ideaLogger.LogDebug("Deletion of CSS addon file '" + filePath + "' failed.", e, null);
                    }
                }
                // remove files from plugins dir
                foreach (string f in pathsToDelete)
                {
                    string filePath = Path.Combine(axisShareDirectory.AddEndBSlash(), PluginsSubDirectoryName, f);
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (Exception e)
                    {
                        ideaLogger.LogDebug("Deletion of file '" + filePath + "' failed.", e, null);
                    }
                }

                // Delete the Pictures directory only when no CSS addon remains installed.
                if (!File.Exists(Path.Combine(axisShareDirectory.AddEndBSlash(), AddOnsSubdirectoryName, "IdeaCssAddOn.dll")) & !File.Exists(Path.Combine(axisShareDirectory.AddEndBSlash(), AddOnsSubdirectoryName, "IdeaCssAddOn_x64.dll")))
                {
                    TryToRemoveDirectory(Path.Combine(axisShareDirectory.AddEndBSlash(), PicturesSubdirectoryName), true);
                }

                // Do not force recusrive, the subdirectory can contain other plugins installed! REmove directory only if empty.
                TryToRemoveDirectory(Path.Combine(axisShareDirectory.AddEndBSlash(), AddOnsSubdirectoryName));
                TryToRemoveDirectory(Path.Combine(axisShareDirectory.AddEndBSlash(), PluginsSubDirectoryName));

            }
            catch (Exception e)
            {
                ideaLogger.LogDebug("Uninstallation of Axis plugin failed", e, null);
            }
        }

        /// <summary>
        /// Any exception from Directory.Delete is logged at debug level and swallowed. Callers
        /// cannot tell whether the directory was removed.
        /// </summary>
        internal static void TryToRemoveDirectory(string directoryName, bool recursive = false)
        {
            try
            {
                Directory.Delete(directoryName, recursive);
            }
            catch (Exception e)
            {
                ideaLogger.LogDebug("Deletion of directory '" + directoryName + "' failed.", e, null);
            }
        }

        /// <summary>
        /// Reads the default value of a key under HKEY_CLASSES_ROOT and returns its directory part.
        /// Any failure returns string.Empty, which GetAxisInstallationDirectory treats as "not
        /// found".
        /// </summary>
        internal static string GetAxisInstallationDirectoryFromRegistry(string registryKeyToFind)
        {
            try
            {
                ideaLogger.LogTrace("Checking existence of registry key '" + registryKeyToFind + "' using 64-bit view.", null);
                // Forces the 64-bit registry view, so a 32-bit process still reads the 64-bit
                // entries.
                using (RegistryKey registryKeyHKCR = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry64))
                {
                    RegistryKey registryKeyAxisPath = registryKeyHKCR.OpenSubKey(registryKeyToFind);
                    if (registryKeyAxisPath == null)
                    {
                        throw new Exception("Registry key '" + registryKeyToFind + "' does not exist. Also AxisVm wasn't found in registers.");
                    }

                    using (registryKeyAxisPath)
                    {
                        ideaLogger.LogTrace("Getting the default value of the registry key '" + registryKeyToFind + "'.", null);
                        // An empty name reads the key's default value. A value that is not a
                        // string makes the cast throw, and the catch below turns that into
                        // string.Empty.
                        string directoryPath = (string)registryKeyAxisPath.GetValue("");
                        if (directoryPath == null)
                        {
                            throw new Exception("Default value of registry key '" + registryKeyToFind + "' does not exist. Also AxisVm wasn't found in registers.");
                        }

                        ideaLogger.LogTrace("Registry key '" + registryKeyToFind + "' has a default value '" + directoryPath + "'.", null);

                        if (string.IsNullOrEmpty(directoryPath))
                        {
                            throw new Exception("Default value of registry key '" + registryKeyToFind + "' is empty.");
                        }

                        ideaLogger.LogDebug("Detected Axis installation directory path '" + directoryPath + "'.", null);

                        // For example, "C:\Apps\Host\Host_x64.exe" gives "C:\Apps\Host". An icon
                        // value such as "C:\Apps\Host\Host_x64.exe,0" gives the same directory.
                        return Path.GetDirectoryName(directoryPath);
                    }
                }
            }
            catch (Exception e)
            {
                ideaLogger.LogDebug("Getting of the Axis path from registry failed.", e, null);
                return string.Empty;
            }
        }

        /// <summary>
        /// Tries the keys in order and returns the first non-empty result. It throws only when
        /// every key fails.
        /// </summary>
        internal static string GetAxisInstallationDirectory()
        {
            string[] registryKeysToLookUp = {
                @"CLSID\{0180B9D5-A502-4D98-A41E-531102B05E4E}\LocalServer32",
                @"AxisVM Model File\DefaultIcon"
            };
            foreach (string registryKeyToLookUp in registryKeysToLookUp)
            {
                string axisInstallationDirectory = GetAxisInstallationDirectoryFromRegistry(registryKeyToLookUp);
                if (axisInstallationDirectory != string.Empty)
                {
                    return axisInstallationDirectory;
                }
            }
            throw new Exception("Axis is not installed or registered.");
        }

        /// <summary>
        /// Builds a list of relative paths from the entries, then copies each one from
        /// fromDirectory to the same relative path under toDirectory. The first failed copy throws,
        /// and files already copied stay in place.
        /// </summary>
        private static void CopyFiles(List<string> filesList, string fromDirectory, string toDirectory)
        {
            ideaLogger.LogDebug(string.Format("Copying {0} files from '{1}' to '{2}'.", filesList.Count, fromDirectory, toDirectory), null);
            List<string> filesToCopy = new List<string>();
            foreach (string item in filesList)
            {
                if (string.IsNullOrEmpty(item))
                {
                    ideaLogger.LogTrace("Skipping empty item.", null);
                }
                else if (item.StartsWith("#"))
                {
                    ideaLogger.LogTrace("Item '" + item + "' starts with '#'. Skipping.", null);
                }
                else if (item.Contains('*'))
                {
                    string itemDirectory = Path.GetDirectoryName(item);
                    ideaLogger.LogTrace("Item '" + item + "' contains '*'. Going to add all files matching the pattern.", null);
                    string[] matchingFiles = Directory.GetFiles(fromDirectory, item);
                    foreach (string matchingFile in matchingFiles)
                    {
                        string relativePath = Path.Combine(itemDirectory, Path.GetFileName(matchingFile));
                        ideaLogger.LogTrace("Adding file to copy '" + relativePath + "'.", null);
                        filesToCopy.Add(relativePath);
                    }
                }
                else
                {
                    // Path.Combine with a single argument returns it as is, so the entry is used
                    // verbatim as a relative path.
                    string relativePath = Path.Combine(item);
                    ideaLogger.LogTrace("Adding file to copy '" + relativePath + "'.", null);
                    filesToCopy.Add(relativePath);
                }
            }

            foreach (string fileName in filesToCopy)
            {
                string sourcePath = Path.Combine(fromDirectory, fileName);
                string targetPath = Path.Combine(toDirectory, fileName);
                try
                {
                    ideaLogger.LogDebug("Copying file '" + fileName + "' from '" + sourcePath + "' to '" + targetPath + "'.", null);
                    // Creates nested target folders, such as toDirectory\lib, before the copy.
                    string targetDirectory = Path.GetDirectoryName(targetPath);
                    if (!Directory.Exists(targetDirectory))
                    {
                        ideaLogger.LogDebug("Target directory '" + targetDirectory + "' does not exist. Creating.", null);
                        Directory.CreateDirectory(targetDirectory);
                    }
                    else
                    {
                        ideaLogger.LogTrace("Target directory '" + targetDirectory + "' already exists.", null);
                    }
                    ideaLogger.LogTrace("Copying file '" + sourcePath + "' to '" + targetPath + "'.", null);
                    File.Copy(sourcePath, targetPath, true);
                }
                catch (Exception e)
                {
                    // Wraps the failure with both paths and stops the remaining copies.
                    throw new Exception("Copying of file '" + sourcePath + "' to '" + targetPath + "' failed.", e);
                }
            }
        }

        /// <summary>
        /// Returns true only when the OS major version is at least 6 and every given drive reports
        /// the NTFS format.
        /// </summary>
        internal static bool CanUseSymLinks(string[] driveNames)
        {
            OperatingSystem os = Environment.OSVersion;
            // Windows versions before major version 6 lack CreateSymbolicLink.
            if (os.Version.Major < 6)
            {
                return false;
            }

            // Distinct checks a shared drive only once when both paths are on it.
            foreach (string driveName in driveNames.Distinct())
            {
                DriveInfo drive = new DriveInfo(driveName);
                if (drive.DriveFormat != "NTFS")
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// The debugger shows an instance as "Name - Value".
    /// </summary>
    [DebuggerDisplay("{Name} - {Value}")]
    public class CommandLineArgument
    {
        public CommandLineArgument(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public string Value { get; set; }
    }
}
