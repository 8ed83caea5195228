/*
 * Reads the installed TORTETRA Engineer versions from the current user's registry, copies template
 * files for the checked versions into each version's user directory, and unpacks an archive there
 * with 7za.exe. When the form loads, GetESAVersions puts the version subkey names into
 * foundEsaVersions, sorted largest first, and maps each name to its user directory in
 * foundEsaVersionDict; FormLoad then lists those names. Copy looks up each checked name, turns its
 * major number into a KnownEsaVersion and passes both to CopyTemplatesToTargetDirectory. All the
 * work runs on the UI thread from the click handler, and each step is written to the log box
 * through AddRowToLog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace InstalatorTemplat
{
    public partial class Form1 : Form
    {
        #region Data

        /// <summary>
        /// Each value equals the year in its name; GetSupportedEsaVersioFromVersionString maps
        /// major version numbers onto these values.
        /// </summary>
        private enum KnownEsaVersion
        {
            ESA_2007 = 2007,
            ESA_2009 = 2009,
            ESA_2010 = 2010,
            ESA_2014 = 2014
        }

        #endregion

        #region Form

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Holds the sorted subkey names, written through the ref parameter of GetESAVersions; it
        /// stays null if the Esa key is missing.
        /// </summary>
        private string[] foundEsaVersions;
        /// <summary>
        /// Maps a version name to its user directory, but only for versions that have an Admin\Dir
        /// key, so a listed version can be missing here; it stays null when no subkeys are found.
        /// </summary>
        private Dictionary<string, string> foundEsaVersionDict;

        /// <summary>
        /// Find out installed TORTETRA Engineer versions
        /// </summary>
        private void GetESAVersions(ref string[] foundVersions)
        {
            string userRegKey = @"Software\TORTETRA\Esa";
            RegistryKey regKEY = Registry.CurrentUser.OpenSubKey(userRegKey);
            // When the root key is missing, the method returns without writing anything to the
            // log.
            if (regKEY == null)
                return;
            foundVersions = regKEY.GetSubKeyNames();
            if (foundVersions.Any())
            {
                // Every subkey name must parse as an invariant-culture number; CustomCompare
                // orders them largest first, so "9.0", "14.0", "10.1" become 14.0, 10.1, 9.0.
                Array.Sort(foundVersions, CustomCompare);
                foundEsaVersionDict = new Dictionary<string, string>();
                // Because foundVersions is passed by ref from foundEsaVersions, this loop walks
                // the array that was just sorted.
                foreach (string esaVersion in foundEsaVersions)
                {
                    // A version without this key is skipped, so it gets no dictionary entry and no
                    // log line.
                    userRegKey = string.Format("Software\\TORTETRA\\Esa\\{0}\\Admin\\Dir", esaVersion);
                    regKEY = Registry.CurrentUser.OpenSubKey(userRegKey);
                    if (regKEY == null)
                        continue;
                    string esaRegKEY = regKEY.GetValue("User", "").ToString();
                    foundEsaVersionDict.Add(esaVersion, esaRegKEY);
                    AddRowToLog(string.Format("Found version {0}, user directory {1}", esaVersion, esaRegKEY));
                }
            }
            else
                AddRowToLog("No TORTETRA Engineer records found in registry.");
        }

        private void AddRowToLog(string logMessage)
        {
            if (!string.IsNullOrEmpty(logTextBox.Text))
                logTextBox.Text = logTextBox.Text + Environment.NewLine + logMessage;
            else
                logTextBox.Text = logMessage;
            // Refresh repaints the box right away, so lines show up while the copy is still
            // blocking the UI thread.
            logTextBox.Refresh();
        }

        private void FormLoad(object sender, EventArgs e)
        {
            GetESAVersions(ref foundEsaVersions);
            if (foundEsaVersions != null && foundEsaVersions.Any())
            {
                // Every subkey name is listed, including versions that were left out of the
                // dictionary.
                ESAVersions.Items.AddRange(foundEsaVersions);
            }
        }

        private void Close_Click(object sender, EventArgs e)
        {
            Hide();
            Close();
        }

        private void CopyButton_Click(object sender, EventArgs e)
        {
            foreach (object checkedItem in ESAVersions.CheckedItems)
            {
                string esaUserDirectory = null;
                // For a version with no dictionary entry, TryGetValue leaves null and the item is
                // skipped without a message.
                foundEsaVersionDict.TryGetValue(checkedItem.ToString(), out esaUserDirectory);
                if (!string.IsNullOrEmpty(esaUserDirectory))
                {
                    // ESA_2010 is the fallback, kept when the major number does not parse or is
                    // not positive.
                    KnownEsaVersion esaVersion = KnownEsaVersion.ESA_2010;
                    GetSupportedEsaVersioFromVersionString(checkedItem, ref esaVersion);                    
                    CopyTemplatesToTargetDirectory(esaUserDirectory, esaVersion);
                }
            }
            AddRowToLog("Finished.");
        }

        private void GetSupportedEsaVersioFromVersionString(object esaVersionItem, ref KnownEsaVersion esaVersion)
        {
            if (string.IsNullOrEmpty(esaVersionItem.ToString()))
                return;
            string[] versionComponents = esaVersionItem.ToString().Split(new char[] { '.' });
            int majorVersion = -1;
            // On failure TryParse writes 0 over the -1, so no branch below matches. Example:
            // "11.0" gives 11, which falls in 10–13 and maps to ESA_2010; "9.2" maps to ESA_2009.
            int.TryParse(versionComponents[0], out majorVersion);
            if (majorVersion > 0 && majorVersion < 9)
                esaVersion = KnownEsaVersion.ESA_2007;
            else if (majorVersion >= 9 && majorVersion < 10)
                esaVersion = KnownEsaVersion.ESA_2009;
            else if (majorVersion >= 10 && majorVersion < 14)
                esaVersion = KnownEsaVersion.ESA_2010;
            else if (majorVersion >= 14)
                esaVersion = KnownEsaVersion.ESA_2014;
            
        }

        private void CopyTemplatesToTargetDirectory(string targDirectory, KnownEsaVersion knownEsaVersion)
        {
            List<string> filesToCopy = new List<string>();
            string otxFileName = string.Empty;
            // An enum value outside these cases leaves the list empty and otxFileName empty.
            switch (knownEsaVersion)
            {
                case KnownEsaVersion.ESA_2007:
                    filesToCopy.Add("IDEA_Import_Designer_2007.TDX");
                    filesToCopy.Add("otx_2007.zip");
                    otxFileName = "otx_2007.zip";
                    break;
                case KnownEsaVersion.ESA_2009:
                    filesToCopy.Add("IDEA_Import_Designer_2009.TDX");
                    filesToCopy.Add("IDEA_import_RCS_1D_2009.TDX");
                    filesToCopy.Add("otx_2009.zip");
                    otxFileName = "otx_2009.zip";
                    break;
                case KnownEsaVersion.ESA_2010:
                    filesToCopy.Add("IDEA_Import_Designer_2010.TDX");
                    filesToCopy.Add("IDEA_import_RCS_1D.TDX");
                    filesToCopy.Add("IDEA_Import_Designer_2010_cast_konstrukce.TDX");
                    filesToCopy.Add("IDEA_import_RCS_2D.TDX");
                    filesToCopy.Add("UserDefForces.TDX");
                    filesToCopy.Add("otx_2010.zip");
                    otxFileName = "otx_2010.zip";
                    break;
                case KnownEsaVersion.ESA_2014:
                    filesToCopy.Add("IDEA_Import_Designer_2014.TDX");
                    filesToCopy.Add("IDEA_import_RCS_1D.TDX");
                    filesToCopy.Add("IDEA_Import_Designer_2014_cast_konstrukce.TDX");
                    filesToCopy.Add("IDEA_import_RCS_2D.TDX");
                    filesToCopy.Add("UserDefForces_2014.TDX");
                    filesToCopy.Add("otx_2010.zip");
                    otxFileName = "otx_2010.zip";
                    break;
                default:
                    break;
            }
            targDirectory = Path.Combine(targDirectory, "DocumentTemplates\\XML");
            if (!System.IO.Directory.Exists(targDirectory))
            {
                try
                {
                    AddRowToLog("Creating directory " + targDirectory);
                    // If creating the directory fails, the error is logged and the method goes on,
                    // so each copy below then fails and logs its own error.
                    System.IO.Directory.CreateDirectory(targDirectory);
                }
                catch (Exception e)
                {
                    AddRowToLog(string.Format("Failed to create directory {0}, error {1}.", targDirectory, e.Message));
                }
            }
            // Program.IDEAINstallationDirectory is reached through the type name, so the
            // current-directory fallback set here stays for later calls too.
            if (string.IsNullOrEmpty(Program.IDEAINstallationDirectory) || !System.IO.Directory.Exists(Program.IDEAINstallationDirectory))
                Program.IDEAINstallationDirectory = Directory.GetCurrentDirectory();
            foreach (var file in filesToCopy)
            {
                string sourceFile = Path.Combine(Program.IDEAINstallationDirectory, file);
                string targetFile = Path.Combine(targDirectory, file);
                try
                {
                    // Existing files are overwritten; the "Copying" line is logged only after the
                    // copy succeeds.
                    System.IO.File.Copy(sourceFile, targetFile, true);
                    AddRowToLog(string.Format("Copying file {0} to {1}.", sourceFile, targetFile));
                }
                catch (Exception e)
                {
                    AddRowToLog(string.Format("Failed to copy file {0} to {1}, error {2}.", sourceFile, targetFile, e.Message));
                }
            }


            // unpack OTW            
            CommonTools.RunShell runShell = new CommonTools.RunShell();
            // Every "\Templates" is removed from the install path, so for "C:\X\Templates" the
            // tool is expected at "C:\X\7za.exe".
            string cmd = String.Format("\"{0}\"", Path.Combine(Program.IDEAINstallationDirectory.Replace("\\Templates", ""), "7za.exe"));
            // Calls 7za with x (extract with paths), -y (answer yes to prompts) and -o set to the
            // target directory, applied to the archive copied above.
            string args = String.Format("x -y -o\"{1}\" \"{0}\"", Path.Combine(targDirectory, otxFileName), targDirectory);
            AddRowToLog(string.Format("Unpacking file  {0}.", Path.Combine(targDirectory, otxFileName)));
            // A nonzero result from ShellAndWait is logged as a failed unpack; the captured output
            // and error text are logged line by line in either case.
            if (runShell.ShellAndWait(cmd, args, 0, false, false, "", "") != 0)
            {                
                AddRowToLog("Failed to unpack templates, exit info: " + runShell.ExitInfo + " " + runShell.ErrInfo);
            }
            if (runShell.OutInfo != null && runShell.OutInfo.Any())
            {
                foreach (string line in runShell.OutInfo.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
                    AddRowToLog(line);
            }
            if (runShell.ErrInfo != null && runShell.ErrInfo.Any())
            {
                foreach (string line in runShell.ErrInfo.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
                    AddRowToLog(line);
            }
        }

        /// <summary>
        /// Reads the same Admin\Dir\User value as GetESAVersions, and leaves targDirectory
        /// unchanged when the key is missing.
        /// </summary>
        private void GetTargetDirectory(object esaVersion, ref string targDirectory)
        {
            string userRegKey = string.Format("Software\\TORTETRA\\Esa\\{0}\\Admin\\Dir", esaVersion);
            RegistryKey regKEY = Registry.CurrentUser.OpenSubKey(userRegKey);
            if (regKEY == null)
                return;
            targDirectory = regKEY.GetValue("User", "").ToString();
        }

        /// <summary>
        /// Sorts in descending order by returning 1 when x is smaller; double.Parse throws on a
        /// name that is not a number.
        /// </summary>
        public int CustomCompare(string x, string y)
        {
            double valueX = double.Parse(x, CultureInfo.InvariantCulture);
            double valueY = double.Parse(y, CultureInfo.InvariantCulture);

            if (valueX == valueY)
            {
                return 0;
            }
            if (valueX < valueY)
            {
                return 1;
            }
            return -1;
        }

        #endregion

    }
}
