using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Xml;

namespace DRDModeler.DataProviderService
{
    internal sealed partial class XmlFileResolver : IDisposable
    {
        private string lastError;
        private bool disposed;
        private bool released;
        private AspectSerializer textDecoder;
        private IconSite.SolutionList productStatus;
        private IconSite licensing;
        private string settingsFileName;
        private string infoFilePath;
        private IDictionary<Feature, int[]> featureSettings;
        private Feature[] primaryFeatures;
        private Feature[] secondaryFeatures;
        private readonly MenuEditor config;

        /// <summary>
        /// Maps each feature to its licence-server name. Any value not listed throws, which
        /// includes values created by casting an int to Feature.
        /// </summary>
        private string GetFeatureName(Feature feature)
        {
            switch (feature) {
            case Feature.CEx:
                return Evaluate(GetCExName);
            case Feature.CEn:
                return Evaluate(GetCEnName);
            case Feature.PEx:
                return Evaluate(GetPExName);
            case Feature.PEn:
                return Evaluate(GetPEnName);
            case Feature.SEx:
                return Evaluate(GetSExName);
            case Feature.SEn:
                return Evaluate(GetSEnName);
            case Feature.Deve:
                return Evaluate(GetDeveName);
            case Feature.Edu:
                return Evaluate(GetEduName);
            case Feature.Trial:
                return Evaluate(GetTrialName);
            case Feature.China:
                return Evaluate(GetChinaName);
            case Feature.India:
                return Evaluate(GetIndiaName);
            case Feature.V10:
                return Evaluate(GetV10Name);
            case Feature.V20:
                return Evaluate(GetV20Name);
            default:
                throw SolutionEventArgs.GenerateStream(textDecoder.PublishWindow(UnknownFeatureData, 0, '\0'));
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated Dispose calls harmless. The licence is released only on
        /// an explicit Dispose, never from finalization.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed) {
                if (disposing) {
                    ReleaseLicense();
                }

                disposed = true;
            }
        }

        internal void Refresh()
        {
            lastError = null;
            UpdateStatus();
        }

        /// <summary>
        /// Refreshes the licence state and writes it into the settings store. Key 860 gets 0 while
        /// in trial and 1 otherwise. Key 879 gets a value read from the licence. ApplyFeatures runs
        /// last, so its writes win over these.
        /// </summary>
        private void UpdateStatus()
        {
            CheckLicense(true);
            // Trial status is never treated as invalid here, so its feature settings are not
            // cleared at this point.
            if (Status != IconSite.SolutionList.PROD_INTRIAL) {
                if (!IsStatusValid) {
                    // An error message already set by CheckLicense is kept rather than replaced by
                    // the generic status text.
                    if (lastError == null) {
                        lastError = GetStatusDescription(Status);
                    }

                    ResetFeatureSettings();
                }
            }

            var trialState = Status == IconSite.SolutionList.PROD_INTRIAL ? 0 : 1;
            LineDesigner.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 860));
            ConfigConverter.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 860), (object)trialState);
            var value = QueryValue(Evaluate(() => PartitionContext.GenerateStream(162)));
            LineDesigner.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 879));
            ConfigConverter.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 879), value);
            ApplyFeatures();
        }

        internal string LastError => lastError;

        /// <summary>
        /// Returns a hash that depends only on the characters of the text. Seed 23, then hash =
        /// hash * 31 + char for each one: "A" gives 23 * 31 + 65 = 778. Long text wraps around int
        /// without an error unless the build checks arithmetic.
        /// </summary>
        internal static int GetStableHash(string text)
        {
            // Text that fails this check hashes to 0, so it cannot be told apart from any text
            // that happens to hash to 0.
            if (ControlSite.GenerateStream(text))
                return 0;
            var hash = 23;
            var value = text;
            for (var index = 0; index < PackageConverter.GenerateStream(value); ++index) {
                var ch = StoreInvoker.GenerateStream(value, index);
                hash = hash * 31 + ch;
            }

            return hash;
        }

        /// <summary>
        /// Removes the settings keys 1001 to 1060, both ends included, which is 60 keys. Feature
        /// setting ids must therefore stay between 1 and 60, or EnableSettings will set keys that
        /// this never clears.
        /// </summary>
        private void ResetFeatureSettings()
        {
            var id = Evaluate(() => 1001);
            for (; id <= Evaluate(() => 1060); id++) {
                LineDesigner.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), id);
            }
        }

        /// <summary>
        /// Rebuilds all feature-driven settings from scratch. The reset comes first so that a
        /// feature lost since the last run does not leave its settings behind.
        /// </summary>
        private void ApplyFeatures()
        {
            ResetFeatureSettings();
            // An expired, returned or unauthorized licence leaves every feature setting cleared.
            // Server address, product details and days left are still written below.
            if (!IsLicenseExpired()) {
                if (Status != IconSite.SolutionList.PROD_NOT_AUTHORIZED) {
                    var flags = ReadFeatureFlags();
                    var remaining = Enumerable.ToList(primaryFeatures);
                    foreach (var feature in primaryFeatures) {
                        // A primary feature is applied only when the local settings file does not
                        // disable it and the server also reports it as enabled. A failed server
                        // query counts as not enabled.
                        if (GroupQueue.GenerateStream(flags, feature) && TryGetFeatureState(feature, out var enabled) && enabled) {
                            MenuItemScope.GenerateStream(remaining, feature);
                            int[] ids = null;
                            if (ViewTable.GenerateStream(featureSettings, feature, ref ids)) {
                                EnableSettings(ids);
                                // Trial and Edu write extra flags after their settings are
                                // enabled. Key 860 set to 2 here replaces the 0 or 1 that
                                // UpdateStatus wrote just before this call.
                                if (feature == Feature.Trial) {
                                    LineDesigner.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 860));
                                    ConfigConverter.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 860), (object)2);
                                    LineDesigner.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 874));
                                    ConfigConverter.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 874), (object)true);
                                }
                                else if (feature == Feature.Edu) {
                                    LineDesigner.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 875));
                                    ConfigConverter.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 875), (object)true);
                                }
                            }
                        }
                    }

                    // Secondary features skip the local file flags and depend only on the server
                    // state being 1.
                    foreach (var feature in secondaryFeatures) {
                        if (IsFeatureAvailable(feature)) {
                            int[] ids = null;
                            if (ViewTable.GenerateStream(featureSettings, feature, ref ids)) {
                                EnableSettings(ids);
                            }
                        }
                    }
                }
            }

            var serverAddress = GetServerAddress();
            LineDesigner.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 864));
            ConfigConverter.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 864), serverAddress);
            var productName = "";
            var productVersion = "";
            GetProductInfo(ref productName, ref productVersion);
            LineDesigner.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 877));
            ConfigConverter.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 877), productName);
            LineDesigner.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 878));
            ConfigConverter.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 878), productVersion);
            // -1 stays when none of the three cases below applies.
            var daysLeft = -1;
            if (Status == IconSite.SolutionList.PROD_INTRIAL) {
                // Whole days, rounded down: 172800 seconds gives 2, and 86399 seconds gives 0.
                daysLeft = GetTrialSecondsLeft() / Evaluate(() => 86400);
            }
            else if (PathLoader.GenerateStream(productName, PartitionContext.GenerateStream(4))) {
                // The unsigned seconds are divided as uint before the cast. Quotients above
                // int.MaxValue are not possible, since uint.MaxValue / 86400 is about 49710.
                daysLeft = (int)(GetRemainingSeconds() / Evaluate(() => 86400u));
            }
            else if (Status == IconSite.SolutionList.PROD_ABL_CONCURRENT) {
                daysLeft = GetBorrowSecondsLeft() / Evaluate(() => 86400);
            }

            LineDesigner.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 862));
            ConfigConverter.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), Evaluate(() => 862), (object)daysLeft);
        }

        /// <summary>
        /// Success depends only on the call's result code. The feature state it returns is ignored.
        /// </summary>
        internal bool QueryFeature(Feature feature)
        {
            var state = 0;
            var success = true;
            var result = licensing.GenerateStream(GetFeatureName(feature), ref state);
            if (result < 0) {
                HandleError(result, false);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Turns each feature setting id into a settings key by adding 1000: id 5 becomes key 1005.
        /// A key that is already present is left as it is. Only missing keys are set to 1u.
        /// </summary>
        private void EnableSettings(int[] ids)
        {
            foreach (var id in ids) {
                var key = id + Evaluate(() => 1000);
                if (!ComponentHelper.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), key)) {
                    ConfigConverter.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), key, (object)1u);
                }
            }
        }

        private void Activate()
        {
            var activation = ReadActivationData();
            var blocked = false;
            // The special build never calls the server and always takes the -1122 path below,
            // which throws.
            var result = IsSpecialBuild ? Evaluate(() => -1122) : licensing.PublishWindow(ref blocked, activation);
            if (result < 0) {
                if (result == Evaluate(() => -1122)) {
                    throw FileProvider.GenerateStream(Evaluate(GetDateBackMessage));
                }

                HandleError(result, true);
                return;
            }

            // A successful activation can still throw if the server reports the request as
            // blocked.
            ThrowIfBlocked(blocked);
        }

        private void ThrowIfBlocked(bool blocked)
        {
            if (blocked) {
                throw FileProvider.GenerateStream(textDecoder.PublishWindow(ActivationBlockedData, 10, '\0'));
            }
        }

        /// <summary>
        /// With throwError set, the message is thrown and LastError is not changed. Otherwise the
        /// message overwrites LastError, so only the latest error is kept.
        /// </summary>
        internal void HandleError(int code, bool throwError)
        {
            var message = string.Empty;
            IconSite.PublishWindow(code, ref message);
            if (throwError) {
                throw ContextLayout.GenerateStream(message);
            }

            lastError = message;
        }

        internal void GetProductInfo(ref string productName, ref string productVersion)
        {
            uint nameId = 0u;
            uint versionId = 0u;
            var result = licensing.AddActivator(ref nameId, ref versionId);
            if (result == 0) {
                productName = IconSite.PublishWindow(nameId);
                productVersion = IconSite.GenerateStream(versionId);
                return;
            }

            HandleError(result, false);
        }

        internal string GetLicenseText()
        {
            var text = "";
            var result = licensing.PublishWindow(ref text);
            if (result < 0) {
                HandleError(result, false);
            }

            return text;
        }

        internal int GetTrialSecondsLeft()
        {
            var seconds = 0;
            var result = licensing.ProcessPath(ref seconds);
            if (result < 0) {
                HandleError(result, false);
            }

            return seconds;
        }

        internal string GetClientText()
        {
            var text = "";
            var result = licensing.GenerateStream(ref text);
            if (result < 0) {
                HandleError(result, false);
            }

            return text;
        }

        internal uint GetRemainingSeconds()
        {
            uint seconds = 0u;
            var result = licensing.ChangeRegistry(ref seconds);
            if (result < 0) {
                HandleError(result, false);
            }

            return seconds;
        }

        private void QueryStatus(ref int state)
        {
            var result = licensing.ChangeRegistry(ref state);
            if (result < 0) {
                HandleError(result, true);
            }
        }

        /// <summary>
        /// The server info is built from the cached info file. When that file is missing, it is
        /// sent as an empty string.
        /// </summary>
        internal string GetServerInfoJson()
        {
            Prepare();
            var info = GetCachedInfo();
            var json = "";
            var result = licensing.GenerateStream(info, ref json);
            if (result < 0) {
                HandleError(result, false);
            }

            return json;
        }

        /// <summary>
        /// Connects to the licence server and returns the resulting status. With no address given,
        /// it uses the saved or default address. If the client cannot connect and reportErrors is
        /// false, it returns fallbackStatus unchanged. If reportErrors is true, it records the
        /// error and returns 0.
        /// </summary>
        internal int Reconnect(bool reportErrors, int fallbackStatus, string serverAddress, out bool connected)
        {
            var addressGiven = serverAddress != null;
            serverAddress = addressGiven ? serverAddress : GetServerAddress();
            serverAddress = DeviceHelper.GenerateStream(serverAddress);
            var state = 0;
            connected = false;
            var result = licensing.RegisterTreeNode();
            if (result == 0) {
                connected = true;
                result = licensing.RemoveOutline(serverAddress, null);
                var returned = false;
                // Codes -4216 and -4217 mean the licence was returned. Both map to state -6 and
                // mark the settings file, instead of going through HandleError.
                if (result == Evaluate(() => -4216)) {
                    returned = true;
                    lastError = textDecoder.PublishWindow(Error4216MessageData, 10, '\0');
                }
                else if (result == Evaluate(() => -4217)) {
                    returned = true;
                    lastError = textDecoder.PublishWindow(Error4217MessageData, 10, '\0');
                }
                else if (result < 0) {
                    HandleError(result, false);
                }

                if (returned) {
                    state = -6;
                    MarkLicenseReturned();
                }
                else {
                    result = licensing.ChangeRegistry(ref state);
                    if (result < 0) {
                        HandleError(result, false);
                    }
                }
            }
            else if (reportErrors) {
                HandleError(result, false);
            }
            else {
                return fallbackStatus;
            }

            return state;
        }

        private void SaveServer(TreeNodeEventArgs server)
        {
        }

        private void GetSettingsPaths(out string folderPath, out string filePath)
        {
            var appDataPath = BitmapToken.GenerateStream(Environment.SpecialFolder.LocalApplicationData);
            folderPath = DialogEditor.GenerateStream(appDataPath, textDecoder.PublishWindow(SettingsFolderData, 16, '\0'));
            filePath = DialogEditor.GenerateStream(folderPath, settingsFileName);
        }

        /// <summary>
        /// Returns null when the settings folder or file is missing, or when any read or decrypt
        /// step throws. Callers treat null as having no saved server.
        /// </summary>
        private TreeNodeEventArgs ReadServerSettings()
        {
            GetSettingsPaths(out var folderPath, out var filePath);
            if (!PluginProvider.GenerateStream(folderPath) || !SelectionAttribute.GenerateStream(filePath)) {
                return null;
            }

            try {
                XmlDocument document = PackageType.GenerateStream();
                MemoryAttribute.GenerateStream(document, filePath);
                var address = ComponentQueue.GenerateStream(SolutionToken.GenerateStream(document, textDecoder.PublishWindow(ServerAddressPathData, 16, '\0')));
                var protectedCredentials = ComponentQueue.GenerateStream(SolutionToken.GenerateStream(document, textDecoder.PublishWindow(ServerCredentialsPathData, 6, '\0')));
                var credentialBytes = new byte[0];
                if (!ControlSite.GenerateStream(protectedCredentials)) {
                    // The credentials are decrypted with the Data Protection API in CurrentUser
                    // scope and no extra entropy. A file written under another Windows account
                    // fails here and gives null.
                    credentialBytes = AssemblyProvider.GenerateStream(Server.GenerateStream(protectedCredentials), null, DataProtectionScope.CurrentUser);
                }

                var server = new TreeNodeEventArgs();
                ClientResolver.GenerateStream(server, PartitionConverter.GenerateStream(DeploymentLayout.GenerateStream(), credentialBytes));
                DialogSerializer.GenerateStream(server, address);
                return server;
            }
            catch {
                return null;
            }
        }

        /// <summary>
        /// Every primary feature starts as allowed. A matching value in the settings file disables
        /// it. A missing file, a missing node or a read error leaves the remaining flags at true.
        /// An error part-way keeps the flags already set to false.
        /// </summary>
        private IDictionary<Feature, bool> ReadFeatureFlags()
        {
            GetSettingsPaths(out var folderPath, out var filePath);
            Dictionary<Feature, bool> flags = DialogOptions.GenerateStream();
            foreach (var feature in primaryFeatures) {
                DeviceScope.GenerateStream(flags, feature, true);
            }

            if (!PluginProvider.GenerateStream(folderPath) || !SelectionAttribute.GenerateStream(filePath)) {
                return flags;
            }

            try {
                XmlDocument document = PackageType.GenerateStream();
                MemoryAttribute.GenerateStream(document, filePath);
                XmlNode node = SolutionToken.GenerateStream(document, textDecoder.PublishWindow(CExPathData, 6, '\0'));
                if (node != null) {
                    // Only a value that matches the expected text, ignoring case, turns the
                    // feature off. Any other value leaves it on.
                    if (TextFileSite.GenerateStream(ComponentQueue.GenerateStream(node), PartitionContext.GenerateStream(29), true) == 0) {
                        GroupEditor.GenerateStream(flags, Feature.CEx, false);
                    }
                }

                node = SolutionToken.GenerateStream(document, textDecoder.PublishWindow(CEnPathData, 10, '\0'));
                if (node != null) {
                    if (TextFileSite.GenerateStream(ComponentQueue.GenerateStream(node), textDecoder.PublishWindow(CEnValueData, 6, '\0'), true) == 0) {
                        GroupEditor.GenerateStream(flags, Feature.CEn, false);
                    }
                }

                node = SolutionToken.GenerateStream(document, textDecoder.PublishWindow(PExPathData, 18, '\0'));
                if (node != null) {
                    if (TextFileSite.GenerateStream(ComponentQueue.GenerateStream(node), textDecoder.PublishWindow(PExValueData, 6, '\0'), true) == 0) {
                        GroupEditor.GenerateStream(flags, Feature.PEx, false);
                    }
                }

                node = SolutionToken.GenerateStream(document, textDecoder.PublishWindow(PEnPathData, 24, '\0'));
                if (node != null) {
                    if (TextFileSite.GenerateStream(ComponentQueue.GenerateStream(node), textDecoder.PublishWindow(PEnValueData, 6, '\0'), true) == 0) {
                        GroupEditor.GenerateStream(flags, Feature.PEn, false);
                    }
                }

                node = SolutionToken.GenerateStream(document, textDecoder.PublishWindow(SExPathData, 31, '\0'));
                if (node != null) {
                    if (TextFileSite.GenerateStream(ComponentQueue.GenerateStream(node), textDecoder.PublishWindow(SExValueData, 6, '\0'), true) == 0) {
                        GroupEditor.GenerateStream(flags, Feature.SEx, false);
                    }
                }

                node = SolutionToken.GenerateStream(document, textDecoder.PublishWindow(SEnPathData, 38, '\0'));
                if (node != null) {
                    if (TextFileSite.GenerateStream(ComponentQueue.GenerateStream(node), textDecoder.PublishWindow(SEnValueData, 6, '\0'), true) == 0) {
                        GroupEditor.GenerateStream(flags, Feature.SEn, false);
                    }
                }

                node = SolutionToken.GenerateStream(document, textDecoder.PublishWindow(DevePathData, 33, '\0'));
                if (node != null) {
                    if (TextFileSite.GenerateStream(ComponentQueue.GenerateStream(node), textDecoder.PublishWindow(DeveValueData, 6, '\0'), true) == 0) {
                        GroupEditor.GenerateStream(flags, Feature.Deve, false);
                    }
                }

                node = SolutionToken.GenerateStream(document, textDecoder.PublishWindow(EduPathData, 39, '\0'));
                if (node != null) {
                    if (TextFileSite.GenerateStream(ComponentQueue.GenerateStream(node), textDecoder.PublishWindow(EduValueData, 6, '\0'), true) == 0) {
                        GroupEditor.GenerateStream(flags, Feature.Edu, false);
                    }
                }

                node = SolutionToken.GenerateStream(document, textDecoder.PublishWindow(TrialPathData, 23, '\0'));
                if (node != null) {
                    if (TextFileSite.GenerateStream(ComponentQueue.GenerateStream(node), textDecoder.PublishWindow(TrialValueData, 6, '\0'), true) == 0) {
                        GroupEditor.GenerateStream(flags, Feature.Trial, false);
                    }
                }

                return flags;
            }
            catch {
                return flags;
            }
        }

        /// <summary>
        /// Returns null when the file is missing, when activation is not enabled, or when any read
        /// or decrypt step throws. The protected data is decrypted before the enabled check, so a
        /// decrypt failure also gives null.
        /// </summary>
        private MenuItemInvoker ReadActivationData()
        {
            GetSettingsPaths(out var folderPath, out var filePath);
            if (!PluginProvider.GenerateStream(folderPath) || !SelectionAttribute.GenerateStream(filePath)) {
                return null;
            }

            var enabled = false;
            string name;
            string protectedData;
            string description;
            var number = 0;
            try {
                XmlDocument document = PackageType.GenerateStream();
                MemoryAttribute.GenerateStream(document, filePath);
                XmlNode enabledNode = SolutionToken.GenerateStream(document, textDecoder.PublishWindow(ActivationEnabledPathData, 1, '\0'));
                var enabledText = enabledNode == null ? null : ComponentQueue.GenerateStream(enabledNode);
                PaneService.GenerateStream(enabledText, ref enabled);
                XmlNode nameNode = SolutionToken.GenerateStream(document, textDecoder.PublishWindow(ActivationNamePathData, 6, '\0'));
                name = nameNode == null ? null : ComponentQueue.GenerateStream(nameNode);
                XmlNode dataNode = SolutionToken.GenerateStream(document, textDecoder.PublishWindow(ActivationDataPathData, 11, '\0'));
                protectedData = dataNode == null ? null : ComponentQueue.GenerateStream(dataNode);
                XmlNode descriptionNode = SolutionToken.GenerateStream(document, textDecoder.PublishWindow(ActivationDescriptionPathData, 17, '\0'));
                description = descriptionNode == null ? null : ComponentQueue.GenerateStream(descriptionNode);
                XmlNode numberNode = SolutionToken.GenerateStream(document, textDecoder.PublishWindow(ActivationNumberPathData, 23, '\0'));
                var numberText = numberNode == null ? null : ComponentQueue.GenerateStream(numberNode);
                // A missing or unparsable number is expected to leave number at 0.
                SelectionProvider.GenerateStream(numberText, ref number);
                var dataBytes = new byte[0];
                if (!ControlSite.GenerateStream(protectedData)) {
                    dataBytes = AssemblyProvider.GenerateStream(Server.GenerateStream(protectedData), null, DataProtectionScope.CurrentUser);
                }

                if (!enabled) {
                    return null;
                }

                var activation = new MenuItemInvoker();
                DirectoryInvoker.GenerateStream(activation, PartitionConverter.GenerateStream(DeploymentLayout.GenerateStream(), dataBytes));
                BuilderInvoker.GenerateStream(activation, name);
                DialogFactory.GenerateStream(activation, description);
                IconHelper.GenerateStream(activation, number);
                return activation;
            }
            catch {
                return null;
            }
        }

        /// <summary>
        /// Writes the state value into the settings file and saves it. A missing file or any error
        /// is ignored and nothing is written.
        /// </summary>
        internal void UpdateStoredState()
        {
            GetSettingsPaths(out var folderPath, out var filePath);
            if (!PluginProvider.GenerateStream(folderPath) || !SelectionAttribute.GenerateStream(filePath)) {
                return;
            }

            try {
                XmlDocument document = PackageType.GenerateStream();
                MemoryAttribute.GenerateStream(document, filePath);
                PluginTable.GenerateStream(SolutionToken.GenerateStream(document, textDecoder.PublishWindow(StatePathData, 23, '\0')), textDecoder.PublishWindow(StateValueData, 26, '\0'));
                ProcessQueue.GenerateStream(document, filePath);
            }
            catch {
            }
        }

        /// <summary>
        /// Gives an empty string when the info file does not exist.
        /// </summary>
        internal string GetCachedInfo()
        {
            var info = "";
            if (SelectionAttribute.GenerateStream(infoFilePath)) {
                info = IconContext.GenerateStream(infoFilePath);
            }

            return info;
        }

        internal void ProcessFile(string path)
        {
            if (SelectionAttribute.GenerateStream(path)) {
                ContextTree.GenerateStream(path);
            }
        }

        internal void Prepare()
        {
        }

        /// <summary>
        /// The result code of the query is ignored. A failed call leaves state 0, so the feature
        /// counts as unavailable.
        /// </summary>
        internal bool IsFeatureAvailable(Feature feature)
        {
            var state = 0;
            licensing.PublishWindow(GetFeatureName(feature), ref state);
            return state == 1;
        }

        /// <summary>
        /// Listed is wider than available. Besides state 1, it also accepts states -3 and -4.
        /// </summary>
        internal bool IsFeatureListed(Feature feature)
        {
            var state = 0;
            licensing.PublishWindow(GetFeatureName(feature), ref state);
            return state == 1 || state == -3 || state == -4;
        }

        internal bool HasFeature(Feature feature)
        {
            var state = 0;
            licensing.PublishWindow(GetFeatureName(feature), ref state);
            return state == 1;
        }

        /// <summary>
        /// Returns true on success and also on code -1080. Any other nonzero code records the error
        /// and returns false.
        /// </summary>
        internal bool TryCheckoutSeat(Feature feature, ref uint seat)
        {
            var success = true;
            var result = licensing.TestAssistant(GetServerAddress(), GetFeatureName(feature), ref seat);
            if (result != 0) {
                if (result != -1080) {
                    HandleError(result, false);
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Uses the same rule as TryCheckoutSeat: 0 and -1080 count as success.
        /// </summary>
        internal bool TryRestoreSeat(Feature feature, uint seat)
        {
            var success = true;
            var result = licensing.PublishWindow(GetServerAddress(), GetFeatureName(feature), seat);
            if (result != 0) {
                if (result != -1080) {
                    HandleError(result, false);
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// The || stops early: once SEn is reserved, SEx is not tried. Edu and Trial are reserved
        /// only when one of the two succeeded.
        /// </summary>
        internal void CheckSFeatures()
        {
            if (EnsureFeature(Feature.SEn) || EnsureFeature(Feature.SEx)) {
                EnsureFeature(Feature.Edu);
                EnsureFeature(Feature.Trial);
            }
        }

        /// <summary>
        /// The C pair is tried only when neither P feature could be reserved.
        /// </summary>
        internal void CheckPOrCFeatures()
        {
            if (EnsureFeature(Feature.PEn) || EnsureFeature(Feature.PEx)) {
                EnsureFeature(Feature.Edu);
                EnsureFeature(Feature.Trial);
            }
            else if (EnsureFeature(Feature.CEn) || EnsureFeature(Feature.CEx)) {
                EnsureFeature(Feature.Edu);
                EnsureFeature(Feature.Trial);
            }
        }

        internal void CheckPFeatures()
        {
            if (EnsureFeature(Feature.PEn) || EnsureFeature(Feature.PEx)) {
                EnsureFeature(Feature.Edu);
                EnsureFeature(Feature.Trial);
            }
        }

        /// <summary>
        /// Returns every seat recorded by EnsureFeature to the server, then removes its key. Each
        /// key is removed even if the return fails, so a failed return is not retried later.
        /// </summary>
        internal void RestoreSeats()
        {
            Dictionary<int, object> settings = PluginOptions.GenerateStream(DatabaseService.GenerateStream());
            // The matching entries are copied into a new dictionary first. Removing keys from the
            // settings store inside the loop therefore does not disturb this enumerator.
            Dictionary<int, object>.Enumerator enumerator = DiskResolver.GenerateStream(
                Enumerable.ToDictionary<KeyValuePair<int, object>, int, object>(
                    Enumerable.Where(settings, entry => VectorConverter.GenerateStream(ref entry) > 1999 && VectorConverter.GenerateStream(ref entry) < 2200),
                    entry => VectorConverter.GenerateStream(ref entry),
                    entry => ActivityInvoker.GenerateStream(ref entry)));
            try {
                while (DiskDictionary.GenerateStream(ref enumerator)) {
                    KeyValuePair<int, object> current = ControlStack.GenerateStream(ref enumerator);
                    // Turns the key back into a feature value: key 2045 gives 45 (Edu). Keys in
                    // the window with no matching feature value still become a Feature value here,
                    // and GetFeatureName will throw for them.
                    var feature = (Feature)LineEditor.GenerateStream(
                        ToolbarScope.GenerateStream(typeof(Feature).TypeHandle),
                        VectorConverter.GenerateStream(ref current) - 2000);
                    uint seat = ProcessAttribute.GenerateStream(ActivityInvoker.GenerateStream(ref current));
                    TryRestoreSeat(feature, seat);
                    LineDesigner.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), VectorConverter.GenerateStream(ref current));
                }
            }
            finally {
                // The enumerator is disposed even when a seat return throws.
                enumerator.Dispose();
            }
        }

        /// <summary>
        /// Reserves a seat for the feature once per settings store. The seat is kept under key 2000
        /// + feature value, so SEn (5) uses 2005 and V20 (120) uses 2120. The key being present
        /// already counts as success, and no server call is made.
        /// </summary>
        private bool EnsureFeature(Feature feature)
        {
            // These keys must stay inside the 2000 to 2199 window that RestoreSeats scans. Feature
            // values above 199 would need a wider window there.
            var key = 2000 + (int)feature;
            if (ComponentHelper.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), key)) {
                return true;
            }

            if (HasFeature(feature)) {
                uint seat = 0u;
                // The seat number returned here is stored under the key of the feature passed in.
                if (TryCheckoutSeat(Feature.SEn, ref seat)) {
                    object value = seat;
                    // The seat is boxed as uint. RestoreSeats converts it back from the stored
                    // object.
                    ConfigConverter.GenerateStream(PluginOptions.GenerateStream(DatabaseService.GenerateStream()), key, value);
                    return true;
                }
            }

            return false;
        }

        internal string QueryValue(string value)
        {
            var result = string.Empty;
            licensing.PublishWindow(value, ref result);
            return result;
        }

        internal bool ReleaseFeature(Feature feature)
        {
            var result = licensing.AllocateSelection(GetServerAddress(), GetFeatureName(feature));
            var success = true;
            if (result < 0) {
                HandleError(result, false);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Codes -1096 and -1136 are not treated as errors. The state is still read in that case,
        /// and enabled is true only when it is 1. A failed call leaves enabled false.
        /// </summary>
        internal bool TryGetFeatureState(Feature feature, out bool enabled)
        {
            enabled = false;
            var state = 0;
            var success = true;
            var result = licensing.RegisterTemplate(GetServerAddress(), GetFeatureName(feature), ref state);
            if (result < 0 && result != Evaluate(() => -1096) && result != Evaluate(() => -1136)) {
                HandleError(result, false);
                success = false;
            }
            else {
                enabled = 1 == state;
            }

            return success;
        }

        internal bool CheckFeatureOnServer(string serverAddress, Feature feature)
        {
            var state = 0;
            var success = true;
            var result = licensing.RegisterTemplate(serverAddress, GetFeatureName(feature), ref state);
            if (result < 0) {
                HandleError(result, false);
                success = false;
            }

            return success;
        }

        internal string GetLicenseLocation()
        {
            var location = string.Empty;
            licensing.ChangeRegistry(ref location);
            return location;
        }

        internal int GetLicenseMode()
        {
            var mode = 0;
            licensing.UnregisterStore(ref mode);
            return mode;
        }

        internal string GetVendorText()
        {
            var text = string.Empty;
            licensing.TestAssistant(ref text);
            return text;
        }

        internal int GetBorrowSecondsLeft()
        {
            var seconds = 0;
            licensing.UnregisterStream(ref seconds);
            return seconds;
        }

        internal bool IsSpecialBuild => AssemblySet.GenerateStream(WindowCollection.GenerateStream(PcitureSite.GenerateStream(this)), PartitionContext.GenerateStream(40));

        private void CheckProtection()
        {
            var result = licensing.DeployCondition();
            if (result < 0) {
                HandleError(result, false);
            }
        }

        /// <summary>
        /// Uses the saved server address, or the built-in default when none is saved or the saved
        /// one fails the check below.
        /// </summary>
        private string GetServerAddress()
        {
            var address = string.Empty;
            var server = ReadServerSettings();
            if (server != null) {
                address = FunctionSerializer.GenerateStream(server);
            }

            if (DeploymentTree.GenerateStream(address)) {
                address = PartitionContext.GenerateStream(55);
            }

            return address;
        }

        internal bool IsStoredModeMatching()
        {
            GetSettingsPaths(out var folderPath, out var filePath);
            if (!PluginProvider.GenerateStream(folderPath) || !SelectionAttribute.GenerateStream(filePath)) {
                return false;
            }

            try {
                XmlDocument document = PackageType.GenerateStream();
                MemoryAttribute.GenerateStream(document, filePath);
                return PageQueue.GenerateStream(
                    ComponentQueue.GenerateStream(SolutionToken.GenerateStream(document,
                        textDecoder.PublishWindow(ModePathData, 7, '\0'))),
                    textDecoder.PublishWindow(ModeValueData, 13, '\0'), StringComparison.OrdinalIgnoreCase);
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// False when the file is missing, the node is absent or the read throws. Only an exact
        /// case-insensitive match counts as active.
        /// </summary>
        internal bool IsLicenseActive()
        {
            GetSettingsPaths(out var folderPath, out var filePath);
            if (!PluginProvider.GenerateStream(folderPath) || !SelectionAttribute.GenerateStream(filePath)) {
                return false;
            }

            try {
                XmlDocument document = PackageType.GenerateStream();
                MemoryAttribute.GenerateStream(document, filePath);
                return PageQueue.GenerateStream(
                    ComponentQueue.GenerateStream(SolutionToken.GenerateStream(document,
                        textDecoder.PublishWindow(ActiveStatePathData, 23, '\0'))),
                    textDecoder.PublishWindow(ActiveStateValueData, 26, '\0'), StringComparison.OrdinalIgnoreCase);
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// A protection state whose low 16 bits are 0 disconnects from the server. Any other state
        /// takes the second path. The cast keeps only the low 16 bits of the int.
        /// </summary>
        internal void ReleaseLicense()
        {
            if (released) {
                return;
            }

            if ((short)licensing.DetachMethod() == 0) {
                licensing.PublishWindow(GetServerAddress());
                return;
            }

            licensing.AddToolbox();
        }

        internal void RegisterClient()
        {
            licensing.ProcessSelection(GetServerAddress(), PartitionContext.GenerateStream(72),
                PartitionContext.GenerateStream(77), PartitionContext.GenerateStream(82),
                PartitionContext.GenerateStream(85), PartitionContext.GenerateStream(106));
        }

        internal void DisconnectServer()
        {
            licensing.PublishWindow(GetServerAddress());
        }

        private void SetMode(IconSite.DockingPaneResolver mode)
        {
            licensing.PublishWindow(mode);
        }

        private int GetProtectionState()
        {
            return licensing.DetachMethod();
        }

        /// <summary>
        /// Same pattern as UpdateStoredState, with the returned-licence value. The state
        /// IsLicenseActive reads is changed only when the file exists and the save succeeds.
        /// </summary>
        internal void MarkLicenseReturned()
        {
            GetSettingsPaths(out var folderPath, out var filePath);
            if (!PluginProvider.GenerateStream(folderPath) || !SelectionAttribute.GenerateStream(filePath)) {
                return;
            }

            try {
                XmlDocument document = PackageType.GenerateStream();
                MemoryAttribute.GenerateStream(document, filePath);
                PluginTable.GenerateStream(
                    SolutionToken.GenerateStream(document,
                        textDecoder.PublishWindow(ReturnedStatePathData, 23, '\0')),
                    textDecoder.PublishWindow(ReturnedStateValueData, 26, '\0'));
                ProcessQueue.GenerateStream(document, filePath);
            }
            catch {
            }
        }

        internal void ReconnectServer()
        {
            Prepare();
            var address = GetServerAddress();
            licensing.GenerateStream(address);
            CheckProtection();
        }

        /// <summary>
        /// Queries the licence status and may reconnect to the configured server. Returns the raw
        /// state: 0 leaves Status unchanged, a positive value is a licensed status, and a negative
        /// value is an error that also sets LastError.
        /// </summary>
        internal int CheckLicense(bool requireActive = true)
        {
            lastError = null;
            var state = 0;
            // With requireActive set, a settings file not marked active short-circuits to the
            // returned-licence status. No server call is made in that case.
            if (requireActive) {
                if (!IsLicenseActive()) {
                    productStatus = IconSite.SolutionList.PROD_RETURNED_LICENSE;
                    lastError = GetStatusDescription(Status);
                    return (int)productStatus;
                }
            }

            DateTime checkTime = DialogSettings.GenerateStream();
            // checkDue is computed from the stored check time before checkTime is overwritten with
            // the current value. Only then is the comparison against the old time.
            var checkDue = SelectionTree.GenerateStream(ActionLoader.GenerateStream(), checkTime);
            checkTime = ActionLoader.GenerateStream();
            var firstAttempt = true;
            QueryStatus(ref state);
            // Only these three states trigger a reconnect from the saved server settings. With the
            // operators as written, the IsLicenseActive condition applies to -6 alone.
            if (state == -70 || state == -1 || state == -6 && IsLicenseActive()) {
                var server = ReadServerSettings();
                if (server != null) {
                    // State -70 first re-sets the server with the saved address and credentials.
                    // It falls back to a full reconnect only when the status is still negative.
                    if (state == -70) {
                        SetServer(FunctionSerializer.GenerateStream(server), ControlToken.GenerateStream(server));
                        QueryStatus(ref state);
                        if (state < 0) {
                            ReconnectServer();
                        }
                    }

                    if (state < 0) {
                        var connected = licensing.RegisterTreeNode() == 0;
                        ConnectServer(FunctionSerializer.GenerateStream(server), ControlToken.GenerateStream(server), connected);
                        IconSite.GenerateStream();
                        QueryStatus(ref state);
                        // After a connect attempt in this block, the periodic reconnect further
                        // down is skipped.
                        firstAttempt = false;
                        if (connected) {
                            // The next check is pushed one day past the current time, but only
                            // when the connection succeeded.
                            checkTime = TemplateDesigner.GenerateStream(ref checkTime, 1d);
                        }
                    }
                }
            }

            // State -2 always throws through HandleError instead of returning.
            if (state == -2) {
                HandleError(state, true);
            }

            if (state > 0) {
                if (firstAttempt) {
                    // A periodic reconnect is skipped for the special build, for state 15, and
                    // when no check is due. Its fallback is the current state, so a failed
                    // connection keeps that state.
                    if (!IsSpecialBuild && state != 15 && checkDue) {
                        state = Reconnect(false, state, null, out var reconnected);
                        if (reconnected) {
                            checkTime = TemplateDesigner.GenerateStream(ref checkTime, 1d);
                        }
                    }
                }
            }

            // The check time is stored only when a check was due. A reconnect made outside that
            // case does not move the schedule.
            if (checkDue) {
                CommandDictionary.GenerateStream(checkTime);
            }

            if (state != 0) {
                productStatus = (IconSite.SolutionList)state;
                if (state < 0 && lastError == null) {
                    lastError = GetStatusDescription(Status);
                }
            }

            return state;
        }

        private string GetStatusDescription(IconSite.SolutionList status)
        {
            var description = status.ToString();
            FieldInfo field = MethodDesigner.GenerateStream(CommandFactory.ChangeRegistry(status), status.ToString());
            if (MemoryToken.GenerateStream(field, null)) {
                object[] attributes = ConditionStack.GenerateStream(field,
                    ToolbarScope.GenerateStream(typeof(DescriptionAttribute).TypeHandle), true);
                if (attributes != null && attributes.Length != 0) {
                    description = CommandCollection.GenerateStream((DescriptionAttribute)attributes[0]);
                }
            }

            return description;
        }

        internal bool IsStatusValid => PcitureManager.GenerateStream(Status);

        /// <summary>
        /// Lists the primary features whose server state is 1, -3 or -4, each with its server name.
        /// </summary>
        internal IList<Tuple<string, Feature>> GetAvailableFeatures()
        {
            List<Tuple<string, Feature>> features = ReferenceStream.GenerateStream();
            ReadFeatureFlags();
            foreach (var feature in primaryFeatures) {
                if (IsFeatureListed(feature)) {
                    SolutionFactory.GenerateStream(features, Tuple.Create(GetFeatureName(feature), feature));
                }
            }

            return features;
        }

        /// <summary>
        /// Sets the server address and credentials. With verify on, it then reconnects, reporting
        /// errors, and saves the server only for the two ABL statuses. Its -1 fallback is never
        /// used, since errors are reported.
        /// </summary>
        internal void ConnectServer(string address, string credentials, bool verify = true)
        {
            address = DeviceHelper.GenerateStream(address);
            var result = licensing.FreeWindow(address, credentials);
            if (result < 0) {
                HandleError(result, false);
            }

            if (verify) {
                var state = (IconSite.SolutionList)Reconnect(true, -1, address, out var connected);
                if (state == IconSite.SolutionList.PROD_ABL ||
                    state == IconSite.SolutionList.PROD_ABL_CONCURRENT) {
                    var server = new TreeNodeEventArgs();
                    ClientResolver.GenerateStream(server, credentials);
                    DialogSerializer.GenerateStream(server, address);
                    SaveServer(server);
                }
            }
        }

        /// <summary>
        /// Sets the server without verifying the connection. A failed set is recorded in LastError,
        /// and the following call still runs.
        /// </summary>
        internal void SetServer(string address, string credentials)
        {
            address = DeviceHelper.GenerateStream(address);
            var result = licensing.FreeWindow(address, credentials);
            if (result < 0) {
                HandleError(result, false);
            }

            licensing.DisableDomain();
        }

        /// <summary>
        /// A returned licence counts as expired, alongside the four expiry statuses.
        /// </summary>
        internal bool IsLicenseExpired()
        {
            if (Status != IconSite.SolutionList.PROD_EXPIRED &&
                Status != IconSite.SolutionList.PROD_PRODEXPIRED &&
                Status != IconSite.SolutionList.PROD_SHAFER_CREDCHECK &&
                Status != IconSite.SolutionList.PROD_SUBSCRIPTION_EXPIRED) {
                return Status == IconSite.SolutionList.PROD_RETURNED_LICENSE;
            }

            return true;
        }

        internal MenuEditor Config => config;

        internal IconSite.SolutionList Status => productStatus;

        private static string Evaluate(Func<string> getter) => ProcessEventArgs.GenerateStream(getter);

        private static int Evaluate(Func<int> getter) => ToolboxOptions.GenerateStream(getter);

        private static uint Evaluate(Func<uint> getter) => MethodContext.GenerateStream(getter);

        private string GetCExName()
        {
            return textDecoder.PublishWindow(FeatureCExData, 7, '\0');
        }

        private string GetCEnName()
        {
            return textDecoder.PublishWindow(FeatureCEnData, 7, '\0');
        }

        private string GetPExName()
        {
            return textDecoder.PublishWindow(FeaturePExData, 7, '\0');
        }

        private string GetPEnName()
        {
            return textDecoder.PublishWindow(FeaturePEnData, 7, '\0');
        }

        private string GetSExName()
        {
            return textDecoder.PublishWindow(FeatureSExData, 1, '\0');
        }

        private string GetSEnName()
        {
            return textDecoder.PublishWindow(FeatureSEnData, 1, '\0');
        }

        private string GetDeveName()
        {
            return textDecoder.PublishWindow(FeatureDeveData, 1, '\0');
        }

        private string GetEduName()
        {
            return textDecoder.PublishWindow(FeatureEduData, 1, '\0');
        }

        private string GetTrialName()
        {
            return textDecoder.PublishWindow(FeatureTrialData, 1, '\0');
        }

        private string GetChinaName()
        {
            return textDecoder.PublishWindow(FeatureChinaData, 2, '\0');
        }

        private string GetIndiaName()
        {
            return textDecoder.PublishWindow(FeatureIndiaData, 1, '\0');
        }

        private string GetV10Name()
        {
            return textDecoder.PublishWindow(FeatureV10Data, 1, '\0');
        }

        private string GetV20Name()
        {
            return textDecoder.PublishWindow(FeatureV20Data, 1, '\0');
        }

        private string GetAuxText()
        {
            return textDecoder.PublishWindow(AuxTextData, 7, '\0');
        }

        private string GetAuxCode()
        {
            return textDecoder.PublishWindow(AuxCodeData, 2, '\0');
        }

        private string GetDateBackMessage()
        {
            return textDecoder.PublishWindow(DateBackMessageData, 6, '\0');
        }

        internal enum Feature
        {
            CEx = 0,
            CEn = 1,
            PEx = 2,
            PEn = 3,
            SEx = 4,
            SEn = 5,
            Deve = 40,
            Edu = 45,
            Trial = 50,
            China = 80,
            India = 81,
            V10 = 110,
            V20 = 120
        }
    }
}
