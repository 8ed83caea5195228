/*
 * Manages licensing state by combining three sources: the license component held in clipman, an
 * XML configuration file under the local application data folder, and the int-keyed settings
 * dictionary returned by NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()). Initialize
 * drives the main path. CheckStatus settles a status, activating from the XML file first when
 * needed. CheckFeatures then decides which Feature values are on and writes their ids, the license
 * file name, install information and a day count into the settings. Component failures become text
 * in HandleError, which either throws or keeps the text for Message. Feature values can be cached
 * under keys 2000 plus the feature number and replayed by RestoreCachedFeatures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Security.Cryptography;

namespace GALVENO.SteelServiceOne
{
    /// <summary>
    /// Every call into the license component goes through clipman. Negative return codes are
    /// treated as failures almost everywhere, and most public methods report them through
    /// HandleError rather than returning the code.
    /// </summary>
    internal sealed class PackageSet : IDisposable
    {
        /// <summary>
        /// The numbers are not contiguous. They matter beyond naming: CacheFeature builds settings
        /// keys as 2000 plus the number, and RestoreCachedFeatures turns such keys back into a
        /// Feature by subtracting 2000. For example, Edu (45) is cached under 2045.
        /// </summary>
        internal enum Feature
        {
            /// <summary>
            /// The first six members share the values 0 to 5, so CEx is also the enum's default
            /// value.
            /// </summary>
            CEx = 0,
            CEn = 1,
            PEx = 2,
            PEn = 3,
            SEx = 4,
            SEn = 5,
            Deve = 40,
            Edu = 45,
            Trial = 50,
            V10 = 110,
            V20 = 120,
        }

        #region field

        /// <summary>
        /// Despite its name, this holds status or error text rather than a path. HandleError,
        /// InitializeLicense and CheckServerLicense write it, and the Message property exposes it.
        /// </summary>
        string filePath = null;
        bool disposed = false;
        /// <summary>
        /// When true, Release returns at once and leaves the license component untouched.
        /// </summary>
        bool IsCLIRunning = false;
        /// <summary>
        /// Produces every string this class uses: feature codes, XML node selectors, comparison
        /// values and error messages. Each is built from a DockingPaneService entry, a number and
        /// the character '\0'.
        /// </summary>
        MethodContext valueFormat;
        /// <summary>
        /// Backs the Status property. It starts at PROD_INTRIAL and changes only in CheckStatus,
        /// either to PROD_RETURNED_LICENSE or to a nonzero status read from the component.
        /// </summary>
        NodeTable.BookmarkProvider iReturnValue = NodeTable.BookmarkProvider.PROD_INTRIAL;
        /// <summary>
        /// The license component. All status, feature, activation and release calls go through it.
        /// </summary>
        NodeTable clipman;
        string AppDataPath;
        string programDirPath;
        /// <summary>
        /// Maps a Feature to the integer ids that EnableFeatures offsets by 1000 before recording
        /// them. It is looked up through ConfigDesigner in CheckFeatures.
        /// </summary>
        IDictionary<Feature, int[]> dic_lbl;
        /// <summary>
        /// The list of features that CheckFeatures, ReadFeatureStatus and GetAvailableFeatures
        /// walk, in this array's order.
        /// </summary>
        Feature[] lbl_array;
        /// <summary>
        /// A second feature list. CheckFeatures enables features from it only when the component
        /// reports them active, with no XML gate.
        /// </summary>
        Feature[] CI_SteelTimber_FeaureArray;
        private readonly ConfigEventArgs _Config;

        #endregion

        /// <summary>
        /// Every Feature member has its own code method. Any other value, for example an int cast
        /// to Feature that matches no member, throws an exception built from a formatted message.
        /// </summary>
        private string GetFeatureCode(Feature previousData)
        {
            switch (previousData)
            {
                case Feature.CEx:
                    return Evaluate(() => this.CExCode());
                case Feature.CEn:
                    return Evaluate(() => this.CEnCode());
                case Feature.PEx:
                    return Evaluate(() => this.PExCode());
                case Feature.PEn:
                    return Evaluate(() => this.PEnCode());
                case Feature.SEx:
                    return Evaluate(() => this.SExCode());
                case Feature.SEn:
                    return Evaluate(() => this.SEnCode());
                case Feature.Deve:
                    return Evaluate(() => this.DeveCode());
                case Feature.Edu:
                    return Evaluate(() => this.EduCode());
                case Feature.Trial:
                    return Evaluate(() => this.TrialCode());
                case Feature.V10:
                    return Evaluate(() => this.V10Code());
                case Feature.V20:
                    return Evaluate(() => this.V20Code());
                default:
                    throw AspectScope.ReduceOptions(valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.NumberSpecialBytes, 0, '\0'));
            }
        }

        /// <summary>
        /// Releases unused resources
        /// </summary>
        public void Dispose()
        {
            // Releases managed state once, then tells the runtime no finalizer work remains.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // The disposed flag makes repeated Dispose calls harmless: only the first one reaches
            // Release.
            if (!disposed)
            {
                if (disposing)
                {
                    // To release the managed resource
                    Release();
                }
                disposed = true;
            }
        }

        /// <summary>
        /// Initialize
        /// </summary>
        internal void Initialize()
        {
            // Clears any earlier message, so after initialization Message shows only what this run
            // produced.
            this.filePath = null;
            this.InitializeLicense();
        }

        /// <summary>
        /// Initialize
        /// </summary>
        private void InitializeLicense()
        {
            // CheckStatus must run first, because every later branch and the dat_version value
            // read Status, which CheckStatus sets.
            this.CheckStatus();
            // For a licensed, non-trial status the status name becomes the Message text and the
            // feature id range is prepared. A trial or in-trial status leaves Message empty unless
            // an error writes to it.
            if (this.Status != NodeTable.BookmarkProvider.PROD_INTRIAL)
            {
                if (!this.IsTrial)
                {
                    this.filePath = this.Status.ToString();
                    this.RegisterFeatureRange();
                }
            }
            // 0 when the status is still PROD_INTRIAL, otherwise 1. CheckFeatures later writes 2
            // under the same key 860 when the Trial feature is on.
            int dat_version = (this.Status == NodeTable.BookmarkProvider.PROD_INTRIAL ? 0 : 1);
            // This local is unused past key 860; the lines below fetch the settings dictionary
            // again on each call.
            Dictionary<int, object> serverConfig = NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions());
            // The settings are updated in pairs: the key goes to PathSet first, then FileEventArgs
            // pairs the same key with the new value. The same pattern repeats for keys 879, 864,
            // 877, 878 and 862.
            PathSet.ReduceOptions(serverConfig, Evaluate(() => 860));
            FileEventArgs.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 860), dat_version);

            // Reads a named value from the component through QueryValue. If the component supplies
            // nothing, the value stays empty and an empty string is stored under key 879.
            string clientConfigPathOrig = this.QueryValue(Evaluate(() => MemoryToken.ReduceOptions(153)));
            bool getReg = PathSet.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 879));
            FileEventArgs.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 879), clientConfigPathOrig);
            // Feature evaluation comes last, so it sees the status and the settings prepared
            // above.
            this.CheckFeatures();
        }

        /// <summary>
        /// Returns the last status or error text, which is null right after Initialize clears it
        /// and no branch sets it again.
        /// </summary>
        internal string Message
        {
            get { return this.filePath; }
        }

        /// <summary>
        /// Produces a 31-multiplier rolling hash seeded with 23. Overflow wraps silently because of
        /// unchecked. Worked example: "A" (65) gives 23*31+65 = 778, and "AB" gives 778*31+66 =
        /// 24184. The CommandSettings check on the input short-circuits to 0, which an ordinary
        /// string can also hash to.
        /// </summary>
        internal static int ComputeHash(string license)
        {
            if (CommandSettings.ReduceOptions(license))
                return 0;
            unchecked
            {
                int h = 23;
                foreach (char c in license)
                {
                    h = h * 31 + c;
                }
                return h;
            }
        }

        /// <summary>
        /// Passes each of the 60 keys from 1001 to 1060, inclusive, to PathSet on the settings
        /// dictionary. This covers the id range that EnableFeatures writes for array entries 1
        /// through 60.
        /// </summary>
        private void RegisterFeatureRange()
        {
            for (int i = Evaluate(() => 1001); i <= Evaluate(() => 1060); ++i)
            {
                PathSet.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), i);
            }
        }

        /// <summary>
        /// Checking Data
        /// </summary>
        private void CheckFeatures()
        {
            // Runs even though InitializeLicense may already have done so, so the id range is
            // always prepared before EnableFeatures writes into it.
            this.RegisterFeatureRange();

            // The XML-derived flags gate the first loop. A feature the configuration marks false
            // is skipped no matter what the component says.
            IDictionary<Feature, bool> dic_d = ReadFeatureStatus();

            List<Feature> toRemove = lbl_array.ToList();

            // Shared across iterations and overwritten by each CheckFeature call.
            bool enabled = false;
            foreach (Feature a in lbl_array)
            {
                // The && skips CheckFeature when the dictionary check fails. The trailing & then
                // also requires the component to report the feature enabled, so CheckFeature
                // succeeding with enabled false is not enough.
                if ((Domain.ReduceOptions(dic_d, a) && this.CheckFeature(a, out enabled)) & enabled)
                {
                    ProjectHelper.ReduceOptions(toRemove, a);
                    int[] b = null;
                    // Only a feature that has an id array in dic_lbl changes the settings. Without
                    // one, an enabled feature still passes through ProjectHelper with toRemove
                    // above but records nothing.
                    if (ConfigDesigner.ReduceOptions(this.dic_lbl, a, ref b))
                    {
                        this.EnableFeatures(b);
                        if (a == Feature.Trial)
                        {
                            // The Trial feature overrides key 860, which InitializeLicense set to
                            // 0 or 1, with the value 2, and also records key 874.
                            PathSet.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 860));
                            FileEventArgs.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 860), 2);
                            bool getReg = PathSet.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 874));
                            FileEventArgs.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 874), true);
                        }
                        else if (a == Feature.Edu)
                        {
                            // The Edu feature records key 875. Trial and Edu are exclusive
                            // branches, so each pass writes at most one of 874 and 875.
                            bool getReg = PathSet.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 875));
                            FileEventArgs.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 875), true);
                        }
                    }
                }
            }

            // Features in this list depend only on the component's active state, with no XML
            // check, and only ones that have an id array in dic_lbl record anything.
            foreach (Feature a in this.CI_SteelTimber_FeaureArray)
            {
                if (this.IsFeatureActive(a))
                {
                    int[] b = null;
                    if (ConfigDesigner.ReduceOptions(this.dic_lbl, a, ref b))
                    {
                        this.EnableFeatures(b);
                    }
                }
            }

            string clientConfigPathOrig = this.GetLicenseFileName();
            PathSet.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 864));
            FileEventArgs.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 864), clientConfigPathOrig);
            string installDatePath = "";
            string licensePath = "";
            // Both strings start empty. If the component call fails, GetInstallInfo leaves them
            // unchanged, so empty strings are stored under keys 877 and 878.
            this.GetInstallInfo(ref installDatePath, ref licensePath);
            bool setDate = PathSet.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 877));
            FileEventArgs.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 877), installDatePath);
            bool setReg = PathSet.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 878));
            FileEventArgs.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 878), licensePath);

            // -1 is stored under key 862 when none of the three branches applies.
            int infoVal = -1;
            if (this.Status == NodeTable.BookmarkProvider.PROD_INTRIAL)
            {
                // Integer division truncates. For example, a return of 200000 gives 200000 / 86400
                // = 2.
                infoVal = this.GetTrialDaysLeft() / Evaluate(() => 86400);
            }
            else if (OptionsQueue.ReduceOptions(installDatePath, MemoryToken.ReduceOptions(4)))
            {
                // This branch applies only when the status is not PROD_INTRIAL and the
                // installDatePath check passes. The uint result is divided as uint and then cast
                // to int.
                infoVal = (int)(this.GetDaysLeft() / Evaluate(() => 86400u));
            }
            else if (this.Status == NodeTable.BookmarkProvider.PROD_ABL_CONCURRENT)
            {
                // Reached only for the concurrent status, and only when the two earlier conditions
                // both failed.
                infoVal = this.GetConcurrentDays() / Evaluate(() => 86400);
            }
            bool setInfo = PathSet.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 862));
            FileEventArgs.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), Evaluate(() => 862), infoVal);
        }

        /// <summary>
        /// Returns true unless the component returns a negative code. The value written into result
        /// is never inspected, and on failure the error text is left in Message.
        /// </summary>
        internal bool IsLicenseValid(Feature licCase)
        {
            int result = 0;
            bool sucess = true;
            int transVal = this.clipman.ReduceOptions(this.GetFeatureCode(licCase), ref result);
            if (transVal < 0)
            {
                this.HandleError(transVal, false);
                sucess = false;
            }
            return sucess;
        }

        /// <summary>
        /// Local feature
        /// </summary>
        /// <param name="array"></param>
        private void EnableFeatures(int[] array)
        {
            // Each entry is offset by 1000, so an entry of 5 becomes id 1005. An id is written
            // with 1u only when the GroupEventArgs check on it returns false, so an existing entry
            // is not overwritten.
            foreach (int licCase in array)
            {
                int id = licCase + Evaluate(() => 1000);
                if (!GroupEventArgs.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), id))
                {
                    FileEventArgs.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), id, 1u);
                }
            }
        }

        /// <summary>
        /// Returns normally only when the component accepts the configuration and clears getReg.
        /// Every other outcome throws.
        /// </summary>
        private void VerifyLicense()
        {
            MenuItemEditor configMenu = this.ReadLicenseConfig();
            bool getReg = false;
            // In standalone mode the component is not called at all; the sentinel -1122 is
            // substituted so that the unsupported-message exception below is raised.
            int transVal = (this.IsStandalone ? Evaluate(() => -1122) : this.clipman.FormatMenuItem(ref getReg, configMenu));
            if (transVal < 0)
            {
                if (transVal == Evaluate(() => -1122))
                {
                    throw MenuEditor.ReduceOptions(Evaluate(() => this.UnsupportedMessage()));
                }
                // Passing true makes HandleError throw, so a failure ends the verification here.
                this.HandleError(transVal, true);
                return;
            }
            this.EnsureKey(getReg);
        }

        /// <summary>
        /// Throws a formatted exception when the flag is set and does nothing otherwise.
        /// </summary>
        private void EnsureKey(bool key)
        {
            if (key)
            {
                throw MenuEditor.ReduceOptions(valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.ResourcesObject, 10, '\0'));
            }
        }

        /// <summary>
        /// error message, 
        /// </summary>
        /// <param name="errValue"></param>
        /// <param name="key"></param>
        internal void HandleError(int errValue, bool key)
        {
            // errValue is turned into text by NodeTable. With key true that text is thrown;
            // otherwise it replaces the Message text and execution continues. Most query methods
            // below use the non-throwing form, so callers must check Message to learn of a
            // failure.
            string msg = string.Empty;
            NodeTable.FormatMenuItem(errValue, ref msg);
            if (key)
            {
                throw ToolboxLoader.ReduceOptions(msg);
            }
            this.filePath = msg;
        }

        /// <param name="installDate"></param>
        /// <param name="licenseCode"></param>
        internal void GetInstallInfo(ref string installDate, ref string licenseCode)
        {
            uint i_installDate = 0;
            uint i_licenseCode = 0;
            // Only a return code of exactly 0 counts as success here; other getters accept any
            // non-negative code. Both uint results are converted to strings by separate NodeTable
            // helpers.
            int transVal = this.clipman.SaveFile(ref i_installDate, ref i_licenseCode);
            if (transVal == 0)
            {
                installDate = NodeTable.FormatMenuItem(i_installDate);
                licenseCode = NodeTable.ReduceOptions(i_licenseCode);
                return;
            }
            // On failure the ref arguments keep whatever the caller passed in.
            this.HandleError(transVal, false);
        }

        /// <summary>
        /// On failure this returns an empty string, with the error text in Message.
        /// </summary>
        internal string GetCustomer()
        {
            string licenseValue = "";
            int transVal = this.clipman.FormatMenuItem(ref licenseValue);
            if (transVal < 0)
            {
                this.HandleError(transVal, false);
            }
            return licenseValue;
        }

        /// <summary>
        /// On failure this returns 0. CheckFeatures divides the result by 86400, so any value below
        /// 86400 also counts as 0.
        /// </summary>
        internal int GetTrialDaysLeft()
        {
            int key = 0;
            int transVal = this.clipman.UnregisterNode(ref key);
            if (transVal < 0)
            {
                this.HandleError(transVal, false);
            }
            return key;
        }

        /// <summary>
        /// On failure this returns an empty string, with the error text in Message.
        /// </summary>
        internal string GetTrialExpireDate()
        {
            string sEndDate = "";
            int transVal = this.clipman.ReduceOptions(ref sEndDate);
            if (transVal < 0)
            {
                this.HandleError(transVal, false);
            }
            return sEndDate;
        }

        /// <summary>
        /// Unsigned counterpart of GetStatus's query. On failure it returns 0 and keeps the error
        /// text instead of throwing.
        /// </summary>
        internal uint GetDaysLeft()
        {
            uint key = 0;
            int transVal = this.clipman.SplitQueue(ref key);
            if (transVal < 0)
            {
                this.HandleError(transVal, false);
            }
            return key;
        }

        /// <summary>
        /// Unlike the getters above, a negative code throws here, so CheckStatus cannot continue
        /// with an unknown status.
        /// </summary>
        private void GetStatus(ref int key)
        {
            int transVal = clipman.SplitQueue(ref key);
            if (transVal < 0)
            {
                this.HandleError(transVal, true);
            }
        }

        /// <summary>
        /// Passes the program folder to the component. When programDirPath fails the DriveAttribute
        /// check, an empty string is passed instead.
        /// </summary>
        internal string GetExpireDate()
        {
            this.PrepareConnection();
            string applicationName = GetProgramFolder();
            string sEndDate = "";
            int transVal = this.clipman.ReduceOptions(applicationName, ref sEndDate);
            if (transVal < 0)
            {
                this.HandleError(transVal, false);
            }

            return sEndDate;
        }

        /// <param name="subKey"></param>
        /// <param name="key"></param>
        /// <param name="valueToken"></param>
        /// <returns></returns>
        internal int CheckServerLicense(bool subKey, int key, string valueToken = null)
        {
            // A caller-supplied token replaces the license file name; when it is null, the name
            // from GetLicenseFileName is used. Either way, the value is normalized by
            // ContextContext before use.
            bool updateToken = (valueToken != null);
            valueToken = (updateToken ? valueToken : this.GetLicenseFileName());
            valueToken = ContextContext.ReduceOptions(valueToken);

            int transResult = 0;
            // A nonzero result here skips the rest of the server check. See the else branch for
            // how subKey chooses the outcome.
            int transVal = clipman.GeneratePage();
            if (transVal == 0)
            {
                transVal = clipman.JoinTreeNode(valueToken, null);
                bool flag = false;
                // -4216 and -4217 are the two codes that get their own messages. Both end in the
                // -6 result and a reset of the configuration flag.
                if (transVal == Evaluate(() => -4216))
                {
                    flag = true;
                    this.filePath = valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.Timezone, 10, '\0');
                }
                else if (transVal == Evaluate(() => -4217))
                {
                    flag = true;
                    this.filePath = valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.DaylightSavingTime, 10, '\0');
                }
                else if (transVal < 0)
                {
                    // Any other negative code keeps its text in Message but still falls through to
                    // the status query below.
                    this.HandleError(transVal, false);
                }

                if (flag)
                {
                    // -6 is one of the codes that CheckStatus treats as needing reactivation.
                    transResult = -6;
                    this.ResetConfigFlag();
                }
                else
                {
                    // The result is the component's current status number, which the callers cast
                    // to NodeTable.BookmarkProvider.
                    transVal = this.clipman.SplitQueue(ref transResult);
                    if (transVal < 0)
                    {
                        this.HandleError(transVal, false);
                    }
                }
            }
            else
            {
                // With subKey true, the failure text is recorded and 0 is returned. With subKey
                // false, the caller's key comes back unchanged, so CheckStatus keeps the status it
                // already had.
                if (subKey)
                {
                    this.HandleError(transVal, false);
                }
                else
                {
                    return key;
                }
            }
            return transResult;
        }

        /// <param name="serverConfig"></param>
        private void ApplyServerConfig(ProcessHelper serverConfig)
        {

        }

        /// <param name="installDatePath"></param>
        /// <param name="licensePath"></param>
        private void GetConfigPaths(out string installDatePath, out string licensePath)
        {
            // The install-data path joins the local application data folder with a formatted name.
            // The second path joins that result with AppDataPath, and every XML reader in this
            // class opens that second path.
            string specialFolderPath = AspectSerializer.ReduceOptions(Environment.SpecialFolder.LocalApplicationData);
            installDatePath = (AspectInvoker.ReduceOptions(specialFolderPath, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.OpenDocument, 16, '\0')));

            licensePath = AspectInvoker.ReduceOptions(installDatePath, this.AppDataPath);
        }

        private ProcessHelper ReadServerConfig()
        {
            // Returns null when either path check fails, and also on any exception while reading.
            string datadatpath = null, datdatpath = null;
            this.GetConfigPaths(out datadatpath, out datdatpath);
            if (ProcessType.ReduceOptions(datadatpath) && DriveAttribute.ReduceOptions(datdatpath))
            {
                try
                {
                    // The document comes from the second path, and both values are selected from
                    // it with formatted node selectors.
                    XmlDocument xmlDoc = MenuHelper.ReduceOptions();
                    PaneQueue.ReduceOptions(xmlDoc, datdatpath);
                    XmlNode node_version = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.SplashDialog, 16, '\0'));
                    string data_version = Client.ReduceOptions(node_version);
                    XmlNode node_single = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.StylesheetProcessingInstruction, 6, '\0'));
                    string oldDataDir = Client.ReduceOptions(node_single);

                    byte[] dataDir = new byte[0];
                    // Only a value that fails the CommandSettings check is converted. Otherwise an
                    // empty byte array goes into the helper.
                    if (!CommandSettings.ReduceOptions(oldDataDir))
                    {
                        // The bytes are passed with no extra entropy (null) and the CurrentUser
                        // data protection scope.
                        dataDir = DockingPaneOptions.ReduceOptions(SymbolSettings.ReduceOptions(oldDataDir), null, DataProtectionScope.CurrentUser);
                    }

                    ProcessHelper PACDAT = new ProcessHelper();
                    // ReadServerConfig fills the ProcessHelper through DriveEventArgs and
                    // RegistrySite; Activate fills one through the same two helpers. ImageProvider
                    // and ConditionInfo read its contents in CheckStatus and GetLicenseFileName.
                    DriveEventArgs.ReduceOptions(PACDAT, GroupContext.ReduceOptions(ClientCollection.ReduceOptions(), dataDir));
                    RegistrySite.ReduceOptions(PACDAT, data_version);
                    return PACDAT;
                }
                catch
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Starts with every lbl_array feature at true. Each configuration node that is present and
        /// whose text matches the comparison string turns its feature off. Nine features have such
        /// a node, while V10 and V20 are never turned off here.
        /// </summary>
        private IDictionary<Feature, bool> ReadFeatureStatus()
        {
            string datadatpath = null, datdatpath = null;
            this.GetConfigPaths(out datadatpath, out datdatpath);
            Dictionary<Feature, bool> toReturn = ToolbarLoader.ReduceOptions();
            foreach (Feature tmpfeature in this.lbl_array)
            {
                XmlFileDictionary.ReduceOptions(toReturn, tmpfeature, true);
            }

            // A missing or failing path leaves every feature on.
            if (!ProcessType.ReduceOptions(datadatpath) || !DriveAttribute.ReduceOptions(datdatpath))
            {
                return toReturn;
            }
            // Features are checked in a fixed order. If an exception occurs partway through, the
            // features already turned off stay off and the rest stay on.
            try
            {
                XmlDocument xmlDoc = MenuHelper.ReduceOptions();

                PaneQueue.ReduceOptions(xmlDoc, datdatpath);
                XmlNode node = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.BrushColor, 6, '\0'));
                if (node != null)
                {
                    string verdat = Client.ReduceOptions(node);
                    // The comparison counts as a match only when PathStack returns 0.
                    if (PathStack.ReduceOptions(verdat, MemoryToken.ReduceOptions(29), true) == 0)
                    {
                        IconStream.ReduceOptions(toReturn, Feature.CEx, false);
                    }
                }

                node = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT4, 10, '\0'));
                if (node != null)
                {
                    string verdat = Client.ReduceOptions(node);
                    if (PathStack.ReduceOptions(verdat, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT2, 6, '\0'), true) == 0)
                    {
                        IconStream.ReduceOptions(toReturn, Feature.CEn, false);
                    }
                }

                node = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.BoldWord, 18, '\0'));
                if (node != null)
                {
                    string verdat = Client.ReduceOptions(node);
                    if (PathStack.ReduceOptions(verdat, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT2, 6, '\0'), true) == 0)
                    {
                        IconStream.ReduceOptions(toReturn, Feature.PEx, false);
                    }
                }

                node = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.JPEG, 24, '\0'));
                if (node != null)
                {
                    string verdat = Client.ReduceOptions(node);
                    if (PathStack.ReduceOptions(verdat, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT2, 6, '\0'), true) == 0)
                    {
                        IconStream.ReduceOptions(toReturn, Feature.PEn, false);
                    }
                }

                node = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.SoundExtension, 31, '\0'));
                if (node != null)
                {
                    string verdat = Client.ReduceOptions(node);
                    if (PathStack.ReduceOptions(verdat, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT2, 6, '\0'), true) == 0)
                    {
                        IconStream.ReduceOptions(toReturn, Feature.SEx, false);
                    }
                }

                node = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.FLAG, 38, '\0'));
                if (node != null)
                {
                    string verdat = Client.ReduceOptions(node);
                    if (PathStack.ReduceOptions(verdat, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT2, 6, '\0'), true) == 0)
                    {
                        IconStream.ReduceOptions(toReturn, Feature.SEn, false);
                    }
                }

                node = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.MENU, 33, '\0'));
                if (node != null)
                {
                    string verdat = Client.ReduceOptions(node);
                    if (PathStack.ReduceOptions(verdat, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT2, 6, '\0'), true) == 0)
                    {
                        IconStream.ReduceOptions(toReturn, Feature.Deve, false);
                    }
                }

                node = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT3, 39, '\0'));
                if (node != null)
                {
                    string verdat = Client.ReduceOptions(node);
                    if (PathStack.ReduceOptions(verdat, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT4, 6, '\0'), true) == 0)
                    {
                        IconStream.ReduceOptions(toReturn, Feature.Edu, false);
                    }
                }

                // The selector built from (TEXT5, 23) also names the node that SetConfigFlag and
                // ResetConfigFlag rewrite, so those methods decide this Trial check.
                node = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT5, 23, '\0'));
                if (node != null)
                {
                    string verdat = Client.ReduceOptions(node);
                    if (PathStack.ReduceOptions(verdat, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT6, 6, '\0'), true) == 0)
                    {
                        IconStream.ReduceOptions(toReturn, Feature.Trial, false);
                    }
                }
                return toReturn;
            }
            catch
            {
                return toReturn;
            }
        }

        /// <summary>
        /// Returns null when the paths fail, when the CEx node does not set systemKey, or on any
        /// exception. Otherwise it returns a MenuItemEditor filled with converted bytes, two
        /// version strings and an integer.
        /// </summary>
        private MenuItemEditor ReadLicenseConfig()
        {
            string psdkF = null, configF = null;
            this.GetConfigPaths(out psdkF, out configF);
            if (!ProcessType.ReduceOptions(psdkF) || !DriveAttribute.ReduceOptions(configF))
            {
                return null;
            }
            bool systemKey = false;
            string ExeVersion_SEx, ProductAuthorizeInfo, ExeVersion_CEn;
            int ExeVersion_Trial = 0;
            try
            {
                XmlDocument xmlDoc = MenuHelper.ReduceOptions();
                PaneQueue.ReduceOptions(xmlDoc, configF);
                XmlNode exeVerNode_CEx = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT, 1, '\0'));
                string ExeVersion_CEx = (exeVerNode_CEx != null ? Client.ReduceOptions(exeVerNode_CEx) : null);
                // AspectManager sets systemKey from the CEx node's text. That flag alone decides
                // whether a result is returned below.
                AspectManager.ReduceOptions(ExeVersion_CEx, ref systemKey);

                XmlNode exeVerNode_SEx = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT5, 6, '\0'));
                ExeVersion_SEx = (exeVerNode_SEx != null ? Client.ReduceOptions(exeVerNode_SEx) : null);

                XmlNode ProductAuthorizeInfo_Node = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT2, 11, '\0'));
                ProductAuthorizeInfo = (ProductAuthorizeInfo_Node != null ? Client.ReduceOptions(ProductAuthorizeInfo_Node) : null);

                XmlNode exeVerNode_CEn = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.UDP0, 17, '\0'));
                ExeVersion_CEn = (exeVerNode_CEn != null ? Client.ReduceOptions(exeVerNode_CEn) : null);

                // The same node that the configuration-flag methods write is parsed into an
                // integer through SymbolTable, starting from 0.
                XmlNode exeVerNode_Trial = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT5, 23, '\0'));
                string tmpExeVersion0 = (exeVerNode_Trial != null ? Client.ReduceOptions(exeVerNode_Trial) : null);
                bool flag = SymbolTable.ReduceOptions(tmpExeVersion0, ref ExeVersion_Trial);

                // The authorization value is converted before the systemKey check, so an exception
                // during conversion returns null even when systemKey would have been false.
                byte[] ProductAuthorizeInfo_data = new byte[0];
                if (!CommandSettings.ReduceOptions(ProductAuthorizeInfo))
                {
                    ProductAuthorizeInfo_data = DockingPaneOptions.ReduceOptions(SymbolSettings.ReduceOptions(ProductAuthorizeInfo), null, DataProtectionScope.CurrentUser);
                }

                if (!systemKey)
                    return null;
                MenuItemEditor toReturn = new MenuItemEditor();
                TextFileInvoker.ReduceOptions(toReturn, GroupContext.ReduceOptions(ClientCollection.ReduceOptions(), ProductAuthorizeInfo_data));
                MenuManager.ReduceOptions(toReturn, ExeVersion_SEx);
                TextFileService.ReduceOptions(toReturn, ExeVersion_CEn);
                XmlFileProvider.ReduceOptions(toReturn, ExeVersion_Trial);
                return toReturn;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Rewrites the node that ReadFeatureStatus compares for Trial, then writes the document
        /// back to the same path. Any failure is swallowed, and the caller gets no signal.
        /// </summary>
        internal void SetConfigFlag()
        {
            string datadatpath = null, datdatpath = null;
            this.GetConfigPaths(out datadatpath, out datdatpath);
            if (!ProcessType.ReduceOptions(datadatpath) || !DriveAttribute.ReduceOptions(datdatpath))
            {
                return;
            }
            try
            {
                XmlDocument xmlDoc = MenuHelper.ReduceOptions();
                PaneQueue.ReduceOptions(xmlDoc, datdatpath);
                XmlNode node = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT5, 23, '\0'));
                ConditionType.ReduceOptions(node, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.OpenDialog, 26, '\0'));
                RegistryLayout.ReduceOptions(xmlDoc, datdatpath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns an empty string unless programDirPath passes the DriveAttribute check.
        /// </summary>
        internal string GetProgramFolder()
        {
            string folderPath2 = "";
            if (DriveAttribute.ReduceOptions(programDirPath))
                folderPath2 = NetworkList.ReduceOptions(programDirPath);
            return folderPath2;
        }

        /// <summary>
        /// Does nothing when the folder fails the DriveAttribute check.
        /// </summary>
        internal void OpenFolder(string folderPath)
        {
            if (DriveAttribute.ReduceOptions(folderPath))
            {
                ProjectQueue.ReduceOptions(folderPath);
            }
        }

        internal void PrepareConnection()
        {
        }

        /// <param name="licCase"></param>
        internal bool IsFeatureActive(Feature licCase)
        {
            // The component's return code is ignored, and only an output of exactly 1 counts as
            // active.
            int intRet = 0;
            this.clipman.FormatMenuItem(this.GetFeatureCode(licCase), ref intRet);
            return intRet == 1;
        }

        /// <param name="licCase"></param>
        internal bool IsFeatureUsable(Feature licCase)
        {
            int intRet = 0;
            int code = this.clipman.FormatMenuItem(this.GetFeatureCode(licCase), ref intRet);

            // More permissive than IsFeatureEnabled: outputs -3 and -4 also count, alongside 1.
            if (intRet == 1 || intRet == -3 || intRet == -4)
                return true;
            return false;
        }

        /// <param name="licCase"></param>
        internal bool IsFeatureEnabled(Feature licCase)
        {
            int intRet = 0;
            int code = this.clipman.FormatMenuItem(this.GetFeatureCode(licCase), ref intRet);
            return intRet == 1;
        }

        /// <param name="licCase"></param>
        /// <param name="intvalue"></param>
        internal bool GetFeatureValue(Feature licCase, ref uint intvalue)
        {
            // Both return code 0 and -1080 count as success, and -1080 records no message. Any
            // other code keeps the error text and returns false.
            bool bSuccess = true;
            int transVal = this.clipman.IncreaseContext(this.GetLicenseFileName(), this.GetFeatureCode(licCase), ref intvalue);
            if (transVal != 0)
            {
                if (transVal != -1080)
                {
                    this.HandleError(transVal, false);
                    bSuccess = false;
                }
            }
            return bSuccess;
        }

        /// <param name="licCase"></param>
        /// <param name="intvalue"></param>
        internal bool SetFeatureValue(Feature licCase, uint intvalue)
        {
            bool bSuccess = true;
            // Same success rule as GetFeatureValue: codes 0 and -1080 pass, and any other nonzero
            // code records an error.
            int transVal = this.clipman.FormatMenuItem(this.GetLicenseFileName(), this.GetFeatureCode(licCase), intvalue);
            if (transVal != 0)
            {
                if (transVal != -1080)
                {
                    this.HandleError(transVal, false);
                    bSuccess = false;
                }
            }
            return bSuccess;
        }

        internal void CacheSteelFeatures()
        {
            // The || stops at the first feature that caches, so SEx is tried only when SEn fails.
            // Edu and Trial are cached only when one of the two succeeded.
            if (this.CacheFeature(Feature.SEn) || this.CacheFeature(Feature.SEx))
            {
                this.CacheFeature(Feature.Edu);
                this.CacheFeature(Feature.Trial);
            }
        }

        internal void CacheFeatures()
        {
            // The PEn/PEx pair is tried first. Only when neither caches does the CEn/CEx pair get
            // a turn, and either pair success also caches Edu and Trial.
            if (this.CacheFeature(Feature.PEn) || this.CacheFeature(Feature.PEx))
            {
                this.CacheFeature(Feature.Edu);
                this.CacheFeature(Feature.Trial);
                return;
            }
            if (this.CacheFeature(Feature.CEn) || this.CacheFeature(Feature.CEx))
            {
                this.CacheFeature(Feature.Edu);
                this.CacheFeature(Feature.Trial);
            }
        }

        internal void CachePrincipleFeatures()
        {
            if (this.CacheFeature(Feature.PEn) || this.CacheFeature(Feature.PEx))
            {
                this.CacheFeature(Feature.Edu);
                this.CacheFeature(Feature.Trial);
            }
        }

        /// <summary>
        /// Replays every cached entry with a key from 2000 to 2199 into the component through
        /// SetFeatureValue, then passes that key to PathSet. For example, key 2120 maps back to V20
        /// (120).
        /// </summary>
        internal void RestoreCachedFeatures()
        {
            Dictionary<int, object> settings = NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions());
            // The matching entries are copied into a separate dictionary first, so the PathSet
            // calls on the live settings inside the loop do not affect the enumeration.
            Dictionary<int, object> cached = settings
                .Where(pair => ImageInvoker.ReduceOptions(ref pair) > 1999 && ImageInvoker.ReduceOptions(ref pair) < 2200)
                .ToDictionary(pair => ImageInvoker.ReduceOptions(ref pair), pair => StreamLayout.ReduceOptions(ref pair));
            Dictionary<int, object>.Enumerator enumerator = AssistantToken.ReduceOptions(cached);
            try
            {
                while (DomainOptions.ReduceOptions(ref enumerator))
                {
                    KeyValuePair<int, object> entry = SymbolCollection.ReduceOptions(ref enumerator);
                    // The key minus 2000 is converted to Feature: 2045 becomes 45, which is Edu. A
                    // key in range that matches no member produces a Feature that GetFeatureCode
                    // rejects by throwing.
                    Feature feature = (Feature)BookmarkList.ReduceOptions(ConditionSet.ReduceOptions(typeof(Feature).TypeHandle), ImageInvoker.ReduceOptions(ref entry) - 2000);
                    uint value = ActionType.ReduceOptions(StreamLayout.ReduceOptions(ref entry));
                    this.SetFeatureValue(feature, value);
                    PathSet.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), ImageInvoker.ReduceOptions(ref entry));
                }
            }
            finally
            {
                // The enumerator is disposed even when SetFeatureValue or a conversion throws
                // partway through.
                enumerator.Dispose();
            }
        }

        private bool CacheFeature(Feature licCase)
        {
            // For example, SEn (5) uses key 2005. A key that already passes the GroupEventArgs
            // check counts as cached without querying the component again.
            int key = 2000 + (int)licCase;
            if (GroupEventArgs.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), key))
            {
                return true;
            }
            if (this.IsFeatureEnabled(licCase))
            {
                uint value = 0;
                if (this.GetFeatureValue(Feature.SEn, ref value))
                {
                    FileEventArgs.ReduceOptions(NodeSite.ReduceOptions(ProcessEventArgs.ReduceOptions()), key, value);
                    return true;
                }
            }
            // False when the feature is not enabled or its value cannot be read, so the
            // CacheFeatures callers move on to the next candidate.
            return false;
        }

        internal string QueryValue(string name)
        {
            string value = string.Empty;
            // The return code is ignored. An unknown name yields an empty string unless the
            // component writes something.
            clipman.FormatMenuItem(name, ref value);
            return value;
        }

        internal bool ApplyFeature(Feature licCase)
        {
            // The result is true unless the component returns a negative code, in which case the
            // error text goes to Message.
            int transVal = this.clipman.EnableDatabase(this.GetLicenseFileName(), this.GetFeatureCode(licCase));
            bool sucess = true;
            if (transVal < 0)
            {
                this.HandleError(transVal, false);
                sucess = false;
            }
            return sucess;
        }

        internal bool CheckFeature(Feature licCase, out bool enabled)
        {
            enabled = false;
            int intRet = 0;
            bool sucess = true;
            int transVal = this.clipman.BuildWindow(this.GetLicenseFileName(), this.GetFeatureCode(licCase), ref intRet);
            // -1096 and -1136 are tolerated like success: they record no error, and enabled still
            // reflects whether the output is 1.
            if (transVal < 0 && transVal != Evaluate(() => -1096) && transVal != Evaluate(() => -1136))
            {
                this.HandleError(transVal, false);
                sucess = false;
            }
            else
            {
                enabled = intRet == 1;
            }
            return sucess;
        }

        /// <param name="key"></param>
        internal bool CheckProductFeature(string productCode, Feature key)
        {
            int intRet = 0;
            bool sucess = true;
            // Checks a caller-supplied product code instead of the license file name. The output
            // value is discarded; only success or failure is returned.
            int transVal = this.clipman.BuildWindow(productCode, this.GetFeatureCode(key), ref intRet);
            if (transVal < 0)
            {
                this.HandleError(transVal, false);
                sucess = false;
            }
            return sucess;
        }

        internal string GetLicenseCodePath()
        {

            string licenseCodePath = string.Empty;
            // The return code is ignored, so a failure shows up only as an empty string.
            int transVal = this.clipman.SplitQueue(ref licenseCodePath);
            return licenseCodePath;
        }

        /// <returns></returns>
        internal int GetShipDay()
        {
            int emsSailday = 0;
            // The return code is ignored, and 0 comes back if the component writes nothing.
            this.clipman.PrintDeployment(ref emsSailday);
            return emsSailday;
        }

        internal string GetLicenseFile()
        {
            string emsLicense_File = string.Empty;
            int transVal = this.clipman.IncreaseContext(ref emsLicense_File);
            return emsLicense_File;
        }

        /// <returns></returns>
        internal int GetConcurrentDays()
        {
            int key = 0;
            // The return code is ignored. CheckFeatures divides this value by 86400 for concurrent
            // licenses.
            int transVal = this.clipman.AllocateMemory(ref key);
            return key;
        }

        internal bool IsStandalone
        {
            get
            {
                // Evaluated again on every access. VerifyLicense and CheckStatus use it to skip
                // the component's server paths.
                return QueueAttribute.ReduceOptions(DeploymentDesigner.ReduceOptions(Toolbar.ReduceOptions(this)), MemoryToken.ReduceOptions(40));
            }
        }

        private void LeaveDistributedMode()
        {
            // Any negative code keeps the error text in Message rather than throwing.
            int transVal = clipman.CleanSelection();
            if (transVal < 0)
            {
                this.HandleError(transVal, false);
            }
        }

        /// <returns></returns>
        private string GetLicenseFileName()
        {
            string ExeVersion = string.Empty;
            // Uses the name from the XML server configuration when there is one. When that is
            // missing or fails the ServerQueue check, a built-in fallback string is returned
            // instead.
            ProcessHelper emsLocalConfig = this.ReadServerConfig();
            if (emsLocalConfig != null)
            {
                ExeVersion = ImageProvider.ReduceOptions(emsLocalConfig);
            }
            if (ServerQueue.ReduceOptions(ExeVersion))
            {
                ExeVersion = MemoryToken.ReduceOptions(55);
            }
            return ExeVersion;
        }

        /// <returns></returns>
        internal bool IsActivated()
        {
            // Returns true only when the configuration file can be read and the selected node's
            // text matches the comparison string under OrdinalIgnoreCase. A missing file or any
            // exception returns false.
            string datadatpath = null, datdatpath = null;
            this.GetConfigPaths(out datadatpath, out datdatpath);
            if (!ProcessType.ReduceOptions(datadatpath) || !DriveAttribute.ReduceOptions(datdatpath))
            {
                return false;
            }
            try
            {
                XmlDocument xmlDoc = MenuHelper.ReduceOptions();
                PaneQueue.ReduceOptions(xmlDoc, datdatpath);
                XmlNode node = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT3, 23, '\0'));
                string verdat = Client.ReduceOptions(node);
                return DatabaseEditor.ReduceOptions(verdat, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT4, 26, '\0'), StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        internal void Release()
        {
            if (IsCLIRunning)
            {
                return;
            }
            // Only the low 16 bits of the session state are tested. A state of 65536 casts to 0
            // and takes this branch, while 1 goes on to ExitBitmap.
            if ((short)this.clipman.SelectPath() == 0)
            {
                this.clipman.FormatMenuItem(this.GetLicenseFileName());
                return;
            }
            this.clipman.ExitBitmap();
        }

        internal void Configure()
        {
            // The five extra arguments are built-in strings, and the returned error code is
            // ignored.
            int rstError = this.clipman.LoadMemory(this.GetLicenseFileName(), MemoryToken.ReduceOptions(72), MemoryToken.ReduceOptions(77), MemoryToken.ReduceOptions(82), MemoryToken.ReduceOptions(85), MemoryToken.ReduceOptions(106));
        }

        internal void Connect()
        {
            // The same component call that Release makes when the session state reads 0.
            this.clipman.FormatMenuItem(this.GetLicenseFileName());
        }

        /// <param name="cmArgs"></param>
        private void SendArgs(NodeTable.IconStack cmArgs)
        {
            int rstError = this.clipman.FormatMenuItem(cmArgs);
        }

        /// <returns></returns>
        private int GetSessionState()
        {
            return this.clipman.SelectPath();
        }

        /// <summary>
        /// Counterpart of SetConfigFlag. It writes a different value into the same node and saves
        /// the document, and CheckServerLicense calls it after a -4216 or -4217 result.
        /// </summary>
        internal void ResetConfigFlag()
        {
            string datadatpath = null, datdatpath = null;
            this.GetConfigPaths(out datadatpath, out datdatpath);
            if (!ProcessType.ReduceOptions(datadatpath) || !DriveAttribute.ReduceOptions(datdatpath))
            {
                return;
            }
            try
            {
                XmlDocument xmlDoc = MenuHelper.ReduceOptions();
                PaneQueue.ReduceOptions(xmlDoc, datdatpath);
                XmlNode node = PcitureResolver.ReduceOptions(xmlDoc, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.TEXT5, 23, '\0'));
                ConditionType.ReduceOptions(node, this.valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.OpenIn, 26, '\0'));
                RegistryLayout.ReduceOptions(xmlDoc, datdatpath);
            }
            catch
            {
            }
        }

        internal void ReturnLicense()
        {
            this.PrepareConnection();
            string licensePath = this.GetLicenseFileName();
            // The return code is ignored. Leaving distributed mode runs afterwards even if
            // returning the license failed.
            int rstError = this.clipman.ReduceOptions(licensePath);
            this.LeaveDistributedMode();
        }

        /// <param name="checkserver"></param>
        /// <returns></returns>
        internal int CheckStatus(bool checkserver = true)
        {
            int initStatus = 0;
            int days = 0;

            if (checkserver)
            {
                // A non-activated configuration short-circuits every component call and reports
                // the license as returned.
                if (!IsActivated())
                {
                    this.iReturnValue = NodeTable.BookmarkProvider.PROD_RETURNED_LICENSE;
                    return (int)this.iReturnValue;
                }
            }

            bool netLicense = true;
            // GetStatus throws on a negative code, so no later step runs with an unread status.
            this.GetStatus(ref initStatus);
            if (initStatus == -70
            || initStatus == -1
            || (initStatus == -6 && this.IsActivated())
            )
            {
                ProcessHelper serverConfig = this.ReadServerConfig();
                if (serverConfig != null)
                {
                    if (initStatus == -70)
                    {
                        // -70 takes the activation path that ends in DisposeFunction; -1 and -6
                        // take Activate, which may also run the server check.
                        this.ApplyActivation(ImageProvider.ReduceOptions(serverConfig), ConditionInfo.ReduceOptions(serverConfig));
                        this.GetStatus(ref initStatus);
                    }
                    else
                    {
                        // Activate's server check runs only when the component's GeneratePage call
                        // returns 0.
                        bool needactivate = clipman.GeneratePage() == 0;
                        this.Activate(ImageProvider.ReduceOptions(serverConfig), ConditionInfo.ReduceOptions(serverConfig), needactivate);
                        int tmp = NodeTable.ReduceOptions();
                        this.GetStatus(ref initStatus);
                        // After reactivation the server check below is skipped, because the status
                        // was just re-read.
                        netLicense = false;
                    }
                }
            }

            if (initStatus == -2)
            {
                // HandleError with true throws, so status -2 always ends CheckStatus with an
                // exception. The variable days is still 0 at this point.
                this.HandleError(days, true);
            }

            if (initStatus > 0)
            {
                if (netLicense)
                {
                    // Status 15 and standalone mode keep the component status as it is. Otherwise
                    // CheckServerLicense may replace it, or return it unchanged when its server
                    // call fails.
                    if (!this.IsStandalone && initStatus != 15)
                    {
                        initStatus = this.CheckServerLicense(false, initStatus);
                    }
                }
            }

            // A status of 0 leaves the previous Status in place, which is PROD_INTRIAL on a fresh
            // instance.
            if (initStatus != 0)
            {
                this.iReturnValue = (NodeTable.BookmarkProvider)initStatus;
            }
            return initStatus;
        }

        internal bool IsTrial
        {
            get { return DiskStack.ReduceOptions(this.Status); }
        }

        /// <summary>
        /// Returns a pair of feature code and Feature for each feature in lbl_array that
        /// IsFeatureUsable accepts, in array order.
        /// </summary>
        internal IList<Tuple<string, Feature>> GetAvailableFeatures()
        {
            List<Tuple<string, Feature>> toReturn = MenuItemManager.ReduceOptions();
            IDictionary<Feature, bool> dic_d = this.ReadFeatureStatus();
            foreach (Feature licCase in this.lbl_array)
            {
                if (this.IsFeatureUsable(licCase))
                {
                    ClientFactory.ReduceOptions(toReturn, Tuple.Create<string, Feature>(this.GetFeatureCode(licCase), licCase));
                }
            }

            return toReturn;
        }

        internal void Activate(string actFile, string licFile, bool postLog = true)
        {
            // The activation file is normalized with the same ContextContext call that
            // CheckServerLicense applies to its token.
            actFile = ContextContext.ReduceOptions(actFile);
            int transVal = clipman.HidePlugin(actFile, licFile);
            if (transVal < 0)
            {
                this.HandleError(transVal, false);
            }
            // Only when postLog is true does a server check run. For the two ABL statuses, the
            // activation and license files are then packed into a ProcessHelper and handed to
            // ApplyServerConfig.
            if (postLog)
            {
                NodeTable.BookmarkProvider licstatus = (NodeTable.BookmarkProvider)this.CheckServerLicense(true, -1, actFile);
                if (licstatus == NodeTable.BookmarkProvider.PROD_ABL || licstatus == NodeTable.BookmarkProvider.PROD_ABL_CONCURRENT)
                {
                    ProcessHelper cm = new ProcessHelper();
                    DriveEventArgs.ReduceOptions(cm, licFile);
                    RegistrySite.ReduceOptions(cm, actFile);
                    this.ApplyServerConfig(cm);
                }
            }
        }

        /// <summary>
        /// Same activation call as Activate, without the server check; it is followed by the
        /// component's DisposeFunction. CheckStatus uses it for status -70.
        /// </summary>
        internal void ApplyActivation(string actFile, string licFile)
        {
            actFile = ContextContext.ReduceOptions(actFile);
            int transVal = clipman.HidePlugin(actFile, licFile);
            if (transVal < 0)
            {
                this.HandleError(transVal, false);
            }
            this.clipman.DisposeFunction();
        }

        /// <returns></returns>
        internal bool IsExpired()
        {
            // Five statuses count as expired, and PROD_RETURNED_LICENSE, which CheckStatus sets
            // for a non-activated configuration, is one of them.
            if (this.Status == NodeTable.BookmarkProvider.PROD_EXPIRED
                ||
                this.Status == NodeTable.BookmarkProvider.PROD_PRODEXPIRED
                ||
                this.Status == NodeTable.BookmarkProvider.PROD_SHAFER_CREDCHECK
                ||
                this.Status == NodeTable.BookmarkProvider.PROD_SUBSCRIPTION_EXPIRED
                ||
                this.Status == NodeTable.BookmarkProvider.PROD_RETURNED_LICENSE
                )
                return true;
            return false;
        }

        
        internal ConfigEventArgs Config
        {
            get { return _Config; }
        }
        
        internal NodeTable.BookmarkProvider Status
        {
            get { return this.iReturnValue; }
        }

        /// <summary>
        /// The three Evaluate overloads invoke the delegate at once and return its value. The
        /// lambda's return type picks the overload: () =&gt; 86400u selects the uint form.
        /// </summary>
        private static string Evaluate(Func<string> value)
        {
            return value();
        }

        private static int Evaluate(Func<int> value)
        {
            return value();
        }

        private static uint Evaluate(Func<uint> value)
        {
            return value();
        }

        /// <summary>
        /// Each feature code method builds its string from valueFormat with a fixed entry and
        /// number. GetFeatureCode picks one of them per Feature.
        /// </summary>
        private string CExCode()
        {
            return valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.AdjustActivator, 7, '\0');
        }

        private string CEnCode()
        {
            return valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.Framework42, 7, '\0');
        }

        private string PExCode()
        {
            return valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.RememberLayout, 7, '\0');
        }

        private string PEnCode()
        {
            return valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.DocumentClass, 7, '\0');
        }

        private string SExCode()
        {
            return valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.Frameworknames0, 1, '\0');
        }

        private string SEnCode()
        {
            return valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.OpenProgressText, 1, '\0');
        }

        private string DeveCode()
        {
            return valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.Getfilenamearray, 1, '\0');
        }

        private string EduCode()
        {
            return valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.ReindexCf, 1, '\0');
        }

        private string TrialCode()
        {
            return valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.UpperOrLower, 1, '\0');
        }

        private string V10Code()
        {
            return valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.UpdateLayout, 1, '\0');
        }

        private string V20Code()
        {
            return valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.SelectedXmlFile, 1, '\0');
        }

        private string ReserveCode()
        {
            return valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.FocusxmlFile, 7, '\0');
        }

        private string SecondaryCode()
        {
            return valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.OpenPanelText, 2, '\0');
        }

        /// <summary>
        /// VerifyLicense throws this message when the license is standalone.
        /// </summary>
        private string UnsupportedMessage()
        {
            return valueFormat.FormatMenuItem(() => DockingPaneService.ReduceOptions.KeyString, 6, '\0');
        }
    }
}
