/*
 * Runs a licensing session through the licensing object and publishes its results into a shared
 * int-keyed settings dictionary. CheckLicense reads a status code, may re-activate using
 * credentials kept in an XML settings file under the user's local application data folder, and
 * records the resulting status. Initialize and StoreLicenseSettings then write the status, feature
 * flags, activation code, license type and class, and remaining days into the dictionary. Most
 * licensing calls return an int code where a negative value is a failure; these go to HandleError,
 * which either throws or stores a status message. Feature names and XML node names are decoded on
 * demand through textDecoder, so it must be set before any of them is needed.
 */
namespace GALVENO.PrestressUI
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Security.Cryptography;
	using System.Xml;

	internal sealed partial class DockingPaneScope : IDisposable
	{
		/// <summary>
		/// The values are not contiguous. EnsureFeatureStored and RestoreFeatureValues map a
		/// feature to settings key 2000 plus its value, so Trial (50) uses key 2050 and V20 (120)
		/// uses key 2120, inside the 2000–2199 window that RestoreFeatureValues scans.
		/// </summary>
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
			V10 = 110,
			V20 = 120
		}

		/// <summary>
		/// Holds the last message set by HandleError or by a revoked or disabled result in
		/// ValidateLicense. Refresh clears it, and StatusMessage exposes it.
		/// </summary>
		private string statusMessage;

		private bool disposed;

		/// <summary>
		/// When true, ReleaseLicense returns at once, so disposal leaves the license held.
		/// </summary>
		private bool releaseSuppressed;

		/// <summary>
		/// Decodes every embedded string used here, including feature names, XML node names and
		/// messages.
		/// </summary>
		private SolutionTree textDecoder;

		/// <summary>
		/// Set only by CheckLicense, and only when the status is nonzero, so a zero status keeps
		/// the previous value.
		/// </summary>
		private PathInfo.AssistantProvider licenseStatus;

		private PathInfo licensing;

		/// <summary>
		/// Combined with the settings folder in GetSettingsPaths to give the XML file path.
		/// </summary>
		private string settingsFileName;

		/// <summary>
		/// File whose contents ReadActivationFile returns when the file exists.
		/// </summary>
		private string activationFilePath;

		/// <summary>
		/// Flag numbers per feature. EnableFlags stores each flag n at settings key 1000 + n.
		/// </summary>
		private IDictionary<Feature, int[]> featureFlags;

		/// <summary>
		/// Features the user can select. LoadFeatureSelection defaults each one to selected, and
		/// StoreLicenseSettings enables their flags only when they are both selected and enabled.
		/// </summary>
		private Feature[] checkedFeatures;

		/// <summary>
		/// Features whose flags are enabled whenever licensing reports them licensed, regardless of
		/// the user's selection.
		/// </summary>
		private Feature[] optionalFeatures;

		private readonly DeviceFactory config;

		/// <summary>
		/// Each overload only invokes the delegate and returns its result, so Evaluate(() =&gt;
		/// 860) yields 860.
		/// </summary>
		private static string Evaluate(Func<string> operationParams)
		{
			return operationParams();
		}

		private static int Evaluate(Func<int> operationParams)
		{
			return operationParams();
		}

		private static uint Evaluate(Func<uint> operationParams)
		{
			return operationParams();
		}

		private string GetCExName()
		{
			return this.textDecoder.ProcessSolution(EncodedCExName, 7, '\0');
		}

		private string GetCEnName()
		{
			return this.textDecoder.ProcessSolution(EncodedCEnName, 7, '\0');
		}

		private string GetPExName()
		{
			return this.textDecoder.ProcessSolution(EncodedPExName, 7, '\0');
		}

		private string GetPEnName()
		{
			return this.textDecoder.ProcessSolution(EncodedPEnName, 7, '\0');
		}

		private string GetSExName()
		{
			return this.textDecoder.ProcessSolution(EncodedSExName, 1, '\0');
		}

		private string GetSEnName()
		{
			return this.textDecoder.ProcessSolution(EncodedSEnName, 1, '\0');
		}

		private string GetDeveName()
		{
			return this.textDecoder.ProcessSolution(EncodedDeveName, 1, '\0');
		}

		private string GetEduName()
		{
			return this.textDecoder.ProcessSolution(EncodedEduName, 1, '\0');
		}

		private string GetTrialName()
		{
			return this.textDecoder.ProcessSolution(EncodedTrialName, 1, '\0');
		}

		private string GetV10Name()
		{
			return this.textDecoder.ProcessSolution(EncodedV10Name, 1, '\0');
		}

		private string GetV20Name()
		{
			return this.textDecoder.ProcessSolution(EncodedV20Name, 1, '\0');
		}

		private string GetProductText()
		{
			return this.textDecoder.ProcessSolution(EncodedProductText, 7, '\0');
		}

		private string GetStatusText()
		{
			return this.textDecoder.ProcessSolution(EncodedStatusText, 2, '\0');
		}

		private string GetBlockedHostMessage()
		{
			return this.textDecoder.ProcessSolution(EncodedBlockedHostMessage, 6, '\0');
		}

		/// <summary>
		/// Maps each listed enum value to one decoder call. Any other value, such as an integer
		/// cast to Feature, reaches the default branch and throws the exception built by
		/// PartitionInfo from a decoded message.
		/// </summary>
		private string GetFeatureName(Feature feature)
		{
			switch (feature)
			{
				case Feature.CEx:
					return Evaluate(() => this.GetCExName());
				case Feature.CEn:
					return Evaluate(() => this.GetCEnName());
				case Feature.PEx:
					return Evaluate(() => this.GetPExName());
				case Feature.PEn:
					return Evaluate(() => this.GetPEnName());
				case Feature.SEx:
					return Evaluate(() => this.GetSExName());
				case Feature.SEn:
					return Evaluate(() => this.GetSEnName());
				case Feature.Deve:
					return Evaluate(() => this.GetDeveName());
				case Feature.Edu:
					return Evaluate(() => this.GetEduName());
				case Feature.Trial:
					return Evaluate(() => this.GetTrialName());
				case Feature.V10:
					return Evaluate(() => this.GetV10Name());
				case Feature.V20:
					return Evaluate(() => this.GetV20Name());
				default:
					throw PartitionInfo.DeployResource(this.textDecoder.ProcessSolution(EncodedUnknownFeatureMessage, 0, '\0'));
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The disposed guard makes repeated calls no-ops. ReleaseLicense runs only when disposing
		/// is true, and if it throws, disposed stays false, so a later Dispose tries again.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}
			if (disposing)
			{
				this.ReleaseLicense();
			}
			this.disposed = true;
		}

		internal void Refresh()
		{
			// Clears the old message first, so a message from an earlier run does not survive a
			// refresh that Initialize itself does not fail.
			this.statusMessage = null;
			this.Initialize();
		}

		private void Initialize()
		{
			// Must run first because every step below reads LicenseStatus, which CheckLicense
			// updates.
			this.CheckLicense(true);
			// A trial status skips the invalid-license handling. Any other invalid status stores
			// the status name as the message and clears feature keys 1001–1060.
			if (this.LicenseStatus != PathInfo.AssistantProvider.PROD_INTRIAL)
			{
				if (!this.IsLicenseValid)
				{
					this.statusMessage = this.LicenseStatus.ToString();
					this.ClearFeatureSettings();
				}
			}
			// Stores 1 outside trial and 0 in trial. StoreLicenseSettings may later overwrite key
			// 860 with 2 when the Trial feature is selected and enabled.
			int value = ((this.LicenseStatus != PathInfo.AssistantProvider.PROD_INTRIAL) ? 1 : 0);
			// Each setting is written as a pair of calls on the same dictionary and key: first
			// ActivatorOptions with the key, then StoreAttribute with the key and the value. The
			// same pattern is used throughout.
			ActivatorOptions.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 860));
			StoreAttribute.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 860), value);
			string text = this.GetTextValue(Evaluate(() => DockingPaneService.DeployResource(153)));
			ActivatorOptions.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 879));
			StoreAttribute.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 879), text);
			// Runs last, so its writes, including the Trial override of key 860, come after the
			// values set above.
			this.StoreLicenseSettings();
		}

		internal string StatusMessage
		{
			get
			{
				return this.statusMessage;
			}
		}

		/// <summary>
		/// Starts at 23 and, for each char, multiplies by 31 and adds the char code. Null or empty
		/// input gives 0. Arithmetic wraps silently in the default unchecked context. For "ab":
		/// 23*31+97 = 810, then 810*31+98 = 25208.
		/// </summary>
		internal static int GetStableHash(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return 0;
			}
			int num = 23;
			string text = value;
			int length = text.Length;
			for (int i = 0; i < length; i++)
			{
				char c = text[i];
				num = num * 31 + c;
			}
			return num;
		}

		/// <summary>
		/// Covers keys 1001 through 1060 inclusive, 60 keys in all, which are the keys EnableFlags
		/// writes for flags 1 through 60.
		/// </summary>
		private void ClearFeatureSettings()
		{
			int num = Evaluate(() => 1001);
			// The bound is re-evaluated on each pass but is constant.
			for (int key = num; key <= Evaluate(() => 1060); key++)
			{
				ActivatorOptions.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), key);
			}
		}

		private void StoreLicenseSettings()
		{
			// Clears the flag keys before enabling, so flags from a previous run do not persist
			// when a feature is no longer enabled.
			this.ClearFeatureSettings();
			IDictionary<Feature, bool> dictionary = this.LoadFeatureSelection();
			List<Feature> list = Enumerable.ToList(this.checkedFeatures);
			int[] flags = null;
			foreach (Feature feature in this.checkedFeatures)
			{
				// A feature counts only when it is selected, TryCheckFeature succeeds and it
				// reports enabled. Short-circuiting means licensing is never asked about
				// deselected features.
				if (DomainSettings.DeployResource(dictionary, feature) && this.TryCheckFeature(feature, out bool enabled) && enabled)
				{
					ActivityDictionary.DeployResource(list, feature);
					// The same flags variable is reused across iterations by ref. When
					// PathSerializer returns false for a feature, none of its flags are enabled.
					if (PathSerializer.DeployResource(this.featureFlags, feature, ref flags))
					{
						this.EnableFlags(flags);
						// Trial overwrites key 860 with 2 and sets key 874 to true. Edu sets key
						// 875 to true.
						if (feature == Feature.Trial)
						{
							ActivatorOptions.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 860));
							StoreAttribute.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 860), 2);
							ActivatorOptions.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 874));
							StoreAttribute.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 874), true);
						}
						else if (feature == Feature.Edu)
						{
							ActivatorOptions.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 875));
							StoreAttribute.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 875), true);
						}
					}
				}
			}
			int[] optionalFlags = null;
			foreach (Feature feature in this.optionalFeatures)
			{
				if (this.IsFeatureLicensed(feature))
				{
					if (PathSerializer.DeployResource(this.featureFlags, feature, ref optionalFlags))
					{
						this.EnableFlags(optionalFlags);
					}
				}
			}
			// Stores the activation code at key 864 and the license type and class at keys 877 and
			// 878.
			string value3 = this.GetActivationCode();
			ActivatorOptions.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 864));
			StoreAttribute.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 864), value3);
			string text = string.Empty;
			string text2 = string.Empty;
			// Both strings start empty and stay empty when GetLicenseInfo fails.
			this.GetLicenseInfo(ref text, ref text2);
			ActivatorOptions.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 877));
			StoreAttribute.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 877), text);
			ActivatorOptions.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 878));
			StoreAttribute.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 878), text2);
			// A value of -1 means no remaining-days figure. The checks run in order, so a trial
			// status wins over the subscription type check. Seconds are divided by 86400 and
			// truncated: 200000 seconds gives 2 days.
			int num = -1;
			if (this.LicenseStatus == PathInfo.AssistantProvider.PROD_INTRIAL)
			{
				num = this.GetTrialRemaining() / Evaluate(() => 86400);
			}
			else if (NodeQueue.DeployResource(text, DockingPaneService.DeployResource(4)))
			{
				// A uint divided by 86400 is at most 49710, so the cast to int cannot overflow.
				num = (int)(this.GetSubscriptionRemaining() / Evaluate(() => 86400u));
			}
			else if (this.LicenseStatus == PathInfo.AssistantProvider.PROD_ABL_CONCURRENT)
			{
				num = this.GetLeaseRemaining() / Evaluate(() => 86400);
			}
			ActivatorOptions.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 862));
			StoreAttribute.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), Evaluate(() => 862), num);
		}

		/// <summary>
		/// Returns false only for a negative code, after recording the message. The value the
		/// licensing call fills is discarded.
		/// </summary>
		internal bool ValidateFeature(Feature feature)
		{
			int value = 0;
			bool result = true;
			int num = this.licensing.DeployResource(this.GetFeatureName(feature), ref value);
			if (num < 0)
			{
				this.HandleError(num, false);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Flag 5 becomes key 1005, which is set to 1u only when ComponentHelper returns false for
		/// that key, so an existing entry keeps its value. Callers pass flags only after
		/// PathSerializer has returned true.
		/// </summary>
		private void EnableFlags(int[] flags)
		{
			int[] array = flags;
			for (int i = 0; i < array.Length; i++)
			{
				int num = array[i];
				int key = num + Evaluate(() => 1000);
				if (!ComponentHelper.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), key))
				{
					StoreAttribute.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), key, 1u);
				}
			}
		}

		/// <summary>
		/// Connection settings may be null when the file is missing, unreadable or marked disabled.
		/// A blocked host short-circuits to -1122 without calling licensing and throws the
		/// blocked-host message. Other negative codes throw through HandleError, and a successful
		/// result still throws if licensing reported the connection as blocked.
		/// </summary>
		private void ConnectLicense()
		{
			PathStack pathStack = this.LoadConnection();
			bool blocked = false;
			int num = (this.IsBlockedHost ? Evaluate(() => -1122) : this.licensing.ProcessSolution(ref blocked, pathStack));
			if (num < 0)
			{
				if (num == Evaluate(() => -1122))
				{
					throw OptionsEventArgs.DeployResource(Evaluate(() => this.GetBlockedHostMessage()));
				}
				this.HandleError(num, true);
			}
			else
			{
				this.ThrowIfBlocked(blocked);
			}
		}

		private void ThrowIfBlocked(bool blocked)
		{
			if (blocked)
			{
				throw OptionsEventArgs.DeployResource(this.textDecoder.ProcessSolution(EncodedBlockedMessage, 10, '\0'));
			}
		}

		/// <summary>
		/// Translates the code to text through PathInfo. When throwError is set it throws and
		/// leaves statusMessage unchanged; otherwise the new message replaces the previous one.
		/// </summary>
		internal void HandleError(int code, bool throwError)
		{
			string message = string.Empty;
			PathInfo.ProcessSolution(code, ref message);
			if (throwError)
			{
				throw SymbolQueue.DeployResource(message);
			}
			this.statusMessage = message;
		}

		/// <summary>
		/// Only a code of exactly 0 counts as success here. Any other code, positive or negative,
		/// is recorded and leaves both outputs unchanged.
		/// </summary>
		internal void GetLicenseInfo(ref string licenseType, ref string licenseClass)
		{
			uint typeCode = 0u;
			uint classCode = 0u;
			int num = this.licensing.IncreaseDevice(ref typeCode, ref classCode);
			if (num == 0)
			{
				licenseType = PathInfo.ProcessSolution(typeCode);
				licenseClass = PathInfo.DeployResource(classCode);
			}
			else
			{
				this.HandleError(num, false);
			}
		}

		/// <summary>
		/// On failure the message is recorded and whatever licensing left in hrNumber is still
		/// returned, which is the same pattern GetTrialRemaining, GetHostId and
		/// GetSubscriptionRemaining follow.
		/// </summary>
		internal string GetLicenseNumber()
		{
			string hrNumber = "";
			int num = this.licensing.ProcessSolution(ref hrNumber);
			if (num < 0)
			{
				this.HandleError(num, false);
			}
			return hrNumber;
		}

		internal int GetTrialRemaining()
		{
			int arg = 0;
			int num = this.licensing.DetachTemplate(ref arg);
			if (num < 0)
			{
				this.HandleError(num, false);
			}
			return arg;
		}

		internal string GetHostId()
		{
			string result = "";
			int num = this.licensing.DeployResource(ref result);
			if (num < 0)
			{
				this.HandleError(num, false);
			}
			return result;
		}

		internal uint GetSubscriptionRemaining()
		{
			uint num = 0u;
			int num2 = this.licensing.AddStore(ref num);
			if (num2 < 0)
			{
				this.HandleError(num2, false);
			}
			return num;
		}

		/// <summary>
		/// Unlike the getters above, a negative code throws, so CheckLicense stops when the status
		/// cannot be read.
		/// </summary>
		private void ReadStatus(ref int status)
		{
			int num = this.licensing.AddStore(ref status);
			if (num < 0)
			{
				this.HandleError(num, true);
			}
		}

		/// <summary>
		/// The file contents, or an empty string when the file is absent, are passed to licensing.
		/// Failure is recorded as a message, and whatever licensing left in the result is returned.
		/// </summary>
		internal string ImportActivation()
		{
			this.PrepareActivation();
			string arg = this.ReadActivationFile();
			string result = "";
			int num = this.licensing.DeployResource(arg, ref result);
			if (num < 0)
			{
				this.HandleError(num, false);
			}
			return result;
		}

		internal int ValidateLicense(bool throwOnError, int fallback, string licenseCode = null)
		{
			// A null licenseCode means the saved activation code is used. Either code is
			// normalized by ReferenceDictionary before use.
			bool flag = licenseCode != null;
			licenseCode = (flag ? licenseCode : this.GetActivationCode());
			licenseCode = ReferenceDictionary.DeployResource(licenseCode);
			int result = 0;
			int num = this.licensing.ClearDialog();
			// When ClearDialog fails and throwOnError is set, the code is recorded through
			// HandleError without throwing and 0 is returned; otherwise fallback is returned.
			// CheckLicense passes its own status as fallback, so that status survives.
			if (num == 0)
			{
				num = this.licensing.CheckToolbox(licenseCode, null);
				bool flag2 = false;
				// Codes -4216 and -4217 set their own decoded messages, return -6 and mark the
				// settings file as returned. Other negative codes are recorded, and the status is
				// still read afterwards.
				if (num == Evaluate(() => -4216))
				{
					flag2 = true;
					this.statusMessage = this.textDecoder.ProcessSolution(EncodedRevokedMessage, 10, '\0');
				}
				else if (num == Evaluate(() => -4217))
				{
					flag2 = true;
					this.statusMessage = this.textDecoder.ProcessSolution(EncodedDisabledMessage, 10, '\0');
				}
				else if (num < 0)
				{
					this.HandleError(num, false);
				}
				if (flag2)
				{
					result = -6;
					this.MarkReturned();
				}
				else
				{
					num = this.licensing.AddStore(ref result);
					if (num < 0)
					{
						this.HandleError(num, false);
					}
				}
			}
			else if (throwOnError)
			{
				this.HandleError(num, false);
			}
			else
			{
				result = fallback;
			}
			return result;
		}

		private void SaveCredentials(DockingPaneType credentials)
		{
		}

		/// <summary>
		/// The folder is a fixed decoded subfolder of the per-user local application data folder,
		/// and the file is settingsFileName inside it.
		/// </summary>
		private void GetSettingsPaths(out string folder, out string file)
		{
			string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			folder = ConnectionCollection.DeployResource(path, this.textDecoder.ProcessSolution(EncodedSettingsFolder, 16, '\0'));
			file = ConnectionCollection.DeployResource(folder, this.settingsFileName);
		}

		/// <summary>
		/// Returns null when the folder or file is missing, or when loading, parsing or decoding
		/// throws. The password node's text is converted by QueueSerializer and passed with
		/// DataProtectionScope.CurrentUser. A missing password node leaves a zero-length entropy
		/// array.
		/// </summary>
		private DockingPaneType LoadCredentials()
		{
			this.GetSettingsPaths(out string folder, out string file);
			if (!LineFactory.DeployResource(folder) || !VectorTable.DeployResource(file))
			{
				return null;
			}
			try
			{
				XmlDocument document = new XmlDocument();
				document.Load(file);
				string value = OptionsSettings.DeployResource(ViewOptions.DeployResource(document, this.textDecoder.ProcessSolution(EncodedCodeNode, 16, '\0')));
				string innerText = OptionsSettings.DeployResource(ViewOptions.DeployResource(document, this.textDecoder.ProcessSolution(EncodedPasswordNode, 6, '\0')));
				byte[] entropy = new byte[0];
				if (!string.IsNullOrEmpty(innerText))
				{
					entropy = PathDictionary.DeployResource(QueueSerializer.DeployResource(innerText), null, DataProtectionScope.CurrentUser);
				}
				DockingPaneType dockingPaneType = new DockingPaneType();
				TextFileDesigner.DeployResource(dockingPaneType, ControlStream.DeployResource(GroupSite.DeployResource(), entropy));
				OutlineStream.DeployResource(dockingPaneType, value);
				return dockingPaneType;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Starts with every checked feature selected, then deselects each feature whose node text
		/// compares to its decoded value with ignoreCase true and ToolbarSite returning 0. Missing
		/// nodes leave the default. If an exception occurs partway, the changes made before it are
		/// kept and returned. Only nine features have nodes here, so V10 and V20 are never
		/// deselected.
		/// </summary>
		private IDictionary<Feature, bool> LoadFeatureSelection()
		{
			this.GetSettingsPaths(out string folder, out string file);
			Dictionary<Feature, bool> dictionary = AssemblyInfo.DeployResource();
			foreach (Feature item in this.checkedFeatures)
			{
				EditorOptions.DeployResource(dictionary, item, true);
			}
			if (!LineFactory.DeployResource(folder) || !VectorTable.DeployResource(file))
			{
				return dictionary;
			}
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.Load(file);
				XmlNode xmlNode = ViewOptions.DeployResource(xmlDocument, this.textDecoder.ProcessSolution(EncodedCExNode, 6, '\0'));
				if (xmlNode != null && ToolbarSite.DeployResource(OptionsSettings.DeployResource(xmlNode), DockingPaneService.DeployResource(29), true) == 0)
				{
					ConnectionToken.DeployResource(dictionary, Feature.CEx, false);
				}
				xmlNode = ViewOptions.DeployResource(xmlDocument, this.textDecoder.ProcessSolution(EncodedCEnNode, 10, '\0'));
				if (xmlNode != null && ToolbarSite.DeployResource(OptionsSettings.DeployResource(xmlNode), this.textDecoder.ProcessSolution(EncodedCEnValue, 6, '\0'), true) == 0)
				{
					ConnectionToken.DeployResource(dictionary, Feature.CEn, false);
				}
				xmlNode = ViewOptions.DeployResource(xmlDocument, this.textDecoder.ProcessSolution(EncodedPExNode, 18, '\0'));
				if (xmlNode != null && ToolbarSite.DeployResource(OptionsSettings.DeployResource(xmlNode), this.textDecoder.ProcessSolution(EncodedPExValue, 6, '\0'), true) == 0)
				{
					ConnectionToken.DeployResource(dictionary, Feature.PEx, false);
				}
				xmlNode = ViewOptions.DeployResource(xmlDocument, this.textDecoder.ProcessSolution(EncodedPEnNode, 24, '\0'));
				if (xmlNode != null && ToolbarSite.DeployResource(OptionsSettings.DeployResource(xmlNode), this.textDecoder.ProcessSolution(EncodedPEnValue, 6, '\0'), true) == 0)
				{
					ConnectionToken.DeployResource(dictionary, Feature.PEn, false);
				}
				xmlNode = ViewOptions.DeployResource(xmlDocument, this.textDecoder.ProcessSolution(EncodedSExNode, 31, '\0'));
				if (xmlNode != null && ToolbarSite.DeployResource(OptionsSettings.DeployResource(xmlNode), this.textDecoder.ProcessSolution(EncodedSExValue, 6, '\0'), true) == 0)
				{
					ConnectionToken.DeployResource(dictionary, Feature.SEx, false);
				}
				xmlNode = ViewOptions.DeployResource(xmlDocument, this.textDecoder.ProcessSolution(EncodedSEnNode, 38, '\0'));
				if (xmlNode != null && ToolbarSite.DeployResource(OptionsSettings.DeployResource(xmlNode), this.textDecoder.ProcessSolution(EncodedSEnValue, 6, '\0'), true) == 0)
				{
					ConnectionToken.DeployResource(dictionary, Feature.SEn, false);
				}
				xmlNode = ViewOptions.DeployResource(xmlDocument, this.textDecoder.ProcessSolution(EncodedDeveNode, 33, '\0'));
				if (xmlNode != null && ToolbarSite.DeployResource(OptionsSettings.DeployResource(xmlNode), this.textDecoder.ProcessSolution(EncodedDeveValue, 6, '\0'), true) == 0)
				{
					ConnectionToken.DeployResource(dictionary, Feature.Deve, false);
				}
				xmlNode = ViewOptions.DeployResource(xmlDocument, this.textDecoder.ProcessSolution(EncodedEduNode, 39, '\0'));
				if (xmlNode != null && ToolbarSite.DeployResource(OptionsSettings.DeployResource(xmlNode), this.textDecoder.ProcessSolution(EncodedEduValue, 6, '\0'), true) == 0)
				{
					ConnectionToken.DeployResource(dictionary, Feature.Edu, false);
				}
				xmlNode = ViewOptions.DeployResource(xmlDocument, this.textDecoder.ProcessSolution(EncodedTrialNode, 23, '\0'));
				if (xmlNode != null && ToolbarSite.DeployResource(OptionsSettings.DeployResource(xmlNode), this.textDecoder.ProcessSolution(EncodedTrialValue, 6, '\0'), true) == 0)
				{
					ConnectionToken.DeployResource(dictionary, Feature.Trial, false);
				}
				return dictionary;
			}
			catch
			{
				return dictionary;
			}
		}

		/// <summary>
		/// Returns null for a missing file, a parse error, or a disabled connection. All nodes are
		/// read before the enabled check, and a missing node gives null text. The port starts at 0
		/// before MenuDictionary parses it.
		/// </summary>
		private PathStack LoadConnection()
		{
			this.GetSettingsPaths(out string folder, out string file);
			if (!LineFactory.DeployResource(folder) || !VectorTable.DeployResource(file))
			{
				return null;
			}
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.Load(file);
				XmlNode enabledNode = ViewOptions.DeployResource(xmlDocument, this.textDecoder.ProcessSolution(EncodedConnectionEnabledNode, 1, '\0'));
				string enabledText = ((enabledNode == null) ? null : OptionsSettings.DeployResource(enabledNode));
				bool result = false;
				ActivatorAttribute.DeployResource(enabledText, ref result);
				XmlNode addressNode = ViewOptions.DeployResource(xmlDocument, this.textDecoder.ProcessSolution(EncodedConnectionAddressNode, 6, '\0'));
				string item2 = ((addressNode == null) ? null : OptionsSettings.DeployResource(addressNode));
				XmlNode passwordNode = ViewOptions.DeployResource(xmlDocument, this.textDecoder.ProcessSolution(EncodedConnectionPasswordNode, 11, '\0'));
				string item3 = ((passwordNode == null) ? null : OptionsSettings.DeployResource(passwordNode));
				XmlNode userNode = ViewOptions.DeployResource(xmlDocument, this.textDecoder.ProcessSolution(EncodedConnectionUserNode, 17, '\0'));
				string item4 = ((userNode == null) ? null : OptionsSettings.DeployResource(userNode));
				XmlNode portNode = ViewOptions.DeployResource(xmlDocument, this.textDecoder.ProcessSolution(EncodedConnectionPortNode, 23, '\0'));
				string innerText = ((portNode == null) ? null : OptionsSettings.DeployResource(portNode));
				int result2 = 0;
				MenuDictionary.DeployResource(innerText, ref result2);
				byte[] entropy = new byte[0];
				if (!string.IsNullOrEmpty(item3))
				{
					entropy = PathDictionary.DeployResource(QueueSerializer.DeployResource(item3), null, DataProtectionScope.CurrentUser);
				}
				if (!result)
				{
					return null;
				}
				PathStack pathStack = new PathStack();
				ImageScope.DeployResource(pathStack, ControlStream.DeployResource(GroupSite.DeployResource(), entropy));
				ControlInvoker.DeployResource(pathStack, item2);
				ContextAttribute.DeployResource(pathStack, item4);
				PluginOptions.DeployResource(pathStack, result2);
				return pathStack;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Writes a decoded value into one node and saves the file. It does nothing when the file
		/// is absent and ignores any failure.
		/// </summary>
		internal void MarkActivated()
		{
			this.GetSettingsPaths(out string folder, out string file);
			if (!LineFactory.DeployResource(folder) || !VectorTable.DeployResource(file))
			{
				return;
			}
			try
			{
				XmlDocument document = new XmlDocument();
				document.Load(file);
				TextFileStack.DeployResource(ViewOptions.DeployResource(document, this.textDecoder.ProcessSolution(EncodedMarkStateNode, 23, '\0')), this.textDecoder.ProcessSolution(EncodedActivatedValue, 26, '\0'));
				ReferenceSerializer.DeployResource(document, file);
			}
			catch
			{
			}
		}

		internal string ReadActivationFile()
		{
			string result = "";
			if (VectorTable.DeployResource(this.activationFilePath))
			{
				result = ActivityEditor.DeployResource(this.activationFilePath);
			}
			return result;
		}

		internal void DeleteFileIfExists(string path)
		{
			if (VectorTable.DeployResource(path))
			{
				DialogInfo.DeployResource(path);
			}
		}

		internal void PrepareActivation()
		{
		}

		/// <summary>
		/// True only for a value of exactly 1. The return code is ignored, so a failed call leaves
		/// value at 0 and gives false. IsFeatureEnabled behaves the same way.
		/// </summary>
		internal bool IsFeatureLicensed(Feature feature)
		{
			int value = 0;
			this.licensing.ProcessSolution(this.GetFeatureName(feature), ref value);
			return value == 1;
		}

		/// <summary>
		/// Counts a feature as available for values 1, -3 and -4. Any other value, including the
		/// initial 0 left by a failed call, gives false.
		/// </summary>
		internal bool IsFeatureAvailable(Feature feature)
		{
			int value = 0;
			this.licensing.ProcessSolution(this.GetFeatureName(feature), ref value);
			if (value != 1)
			{
				if (value != -3)
				{
					return value == -4;
				}
			}
			return true;
		}

		internal bool IsFeatureEnabled(Feature feature)
		{
			int value = 0;
			this.licensing.ProcessSolution(this.GetFeatureName(feature), ref value);
			return value == 1;
		}

		/// <summary>
		/// Codes 0 and -1080 both count as success. Other codes are recorded and give false, and
		/// TrySetFeatureValue applies the same rule.
		/// </summary>
		internal bool TryGetFeatureValue(Feature feature, ref uint value)
		{
			bool result = true;
			int num = this.licensing.OpenPath(this.GetActivationCode(), this.GetFeatureName(feature), ref value);
			if (num != 0 && num != -1080)
			{
				this.HandleError(num, false);
				result = false;
			}
			return result;
		}

		internal bool TrySetFeatureValue(Feature feature, uint value)
		{
			bool result = true;
			int num = this.licensing.ProcessSolution(this.GetActivationCode(), this.GetFeatureName(feature), value);
			if (num != 0 && num != -1080)
			{
				this.HandleError(num, false);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Short-circuiting means SEx is checked only when SEn is not stored. Edu and Trial are
		/// called for their side effect of storing values, and their results are not used.
		/// </summary>
		internal void CheckSFeatures()
		{
			if (this.EnsureFeatureStored(Feature.SEn) || this.EnsureFeatureStored(Feature.SEx))
			{
				this.EnsureFeatureStored(Feature.Edu);
				bool flag = this.EnsureFeatureStored(Feature.Trial);
			}
		}

		/// <summary>
		/// The P pair is tried first. The C pair is tried only when neither P feature is stored.
		/// </summary>
		internal void CheckPCFeatures()
		{
			if (this.EnsureFeatureStored(Feature.PEn) || this.EnsureFeatureStored(Feature.PEx))
			{
				bool flag = this.EnsureFeatureStored(Feature.Edu);
				bool flag2 = this.EnsureFeatureStored(Feature.Trial);
			}
			else if (this.EnsureFeatureStored(Feature.CEn) || this.EnsureFeatureStored(Feature.CEx))
			{
				this.EnsureFeatureStored(Feature.Edu);
				bool flag3 = this.EnsureFeatureStored(Feature.Trial);
			}
		}

		internal void CheckPFeatures()
		{
			if (this.EnsureFeatureStored(Feature.PEn) || this.EnsureFeatureStored(Feature.PEx))
			{
				bool flag = this.EnsureFeatureStored(Feature.Edu);
				bool flag2 = this.EnsureFeatureStored(Feature.Trial);
			}
		}

		/// <summary>
		/// Takes settings keys 2000–2199 and maps each back to a feature as key minus 2000, so 2045
		/// becomes Edu. The loop enumerates a copy made by ToDictionary, so calls that change the
		/// settings inside the loop do not disturb the enumeration.
		/// </summary>
		internal void RestoreFeatureValues()
		{
			Dictionary<int, object> settings = PcitureEditor.DeployResource(MenuItemConverter.DeployResource());
			IEnumerable<KeyValuePair<int, object>> enumerable = Enumerable.Where(settings, (KeyValuePair<int, object> p) => p.Key > 1999 && p.Key < 2200);
			foreach (KeyValuePair<int, object> entry in Enumerable.ToDictionary(enumerable, (KeyValuePair<int, object> p) => p.Key, (KeyValuePair<int, object> p) => p.Value))
			{
				Feature feature = (Feature)(entry.Key - 2000);
				uint value = ConfigTable.DeployResource(entry.Value);
				this.TrySetFeatureValue(feature, value);
				ActivatorOptions.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), entry.Key);
			}
		}

		/// <summary>
		/// Uses key 2000 + feature and returns true as soon as the key is present. Otherwise, for
		/// an enabled feature, it stores the value read through TryGetFeatureValue, boxed as uint,
		/// and returns true. It returns false when the feature is not enabled or the read fails.
		/// </summary>
		private bool EnsureFeatureStored(Feature feature)
		{
			int key = 2000 + (int)feature;
			if (ComponentHelper.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), key))
			{
				return true;
			}
			if (this.IsFeatureEnabled(feature))
			{
				uint featureValue = 0u;
				if (this.TryGetFeatureValue(Feature.SEn, ref featureValue))
				{
					object value = featureValue;
					StoreAttribute.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), key, value);
					return true;
				}
			}
			return false;
		}

		internal string GetTextValue(string key)
		{
			string hrString = string.Empty;
			this.licensing.ProcessSolution(key, ref hrString);
			return hrString;
		}

		internal bool ReleaseFeature(Feature feature)
		{
			int num = this.licensing.QuoteMethod(this.GetActivationCode(), this.GetFeatureName(feature));
			bool result = true;
			if (num < 0)
			{
				this.HandleError(num, false);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Codes -1096 and -1136 are tolerated like success, and enabled is taken from value == 1
		/// in those cases too.
		/// </summary>
		internal bool TryCheckFeature(Feature feature, out bool enabled)
		{
			enabled = false;
			int value = 0;
			bool result = true;
			int num = this.licensing.InsertPlugin(this.GetActivationCode(), this.GetFeatureName(feature), ref value);
			if (num < 0 && num != Evaluate(() => -1096) && num != Evaluate(() => -1136))
			{
				this.HandleError(num, false);
				result = false;
			}
			else
			{
				enabled = 1 == value;
			}
			return result;
		}

		/// <summary>
		/// This overload takes an explicit license code, tolerates no negative code and reports
		/// nothing about whether the feature is enabled.
		/// </summary>
		internal bool TryCheckFeature(string licenseCode, Feature feature)
		{
			int value = 0;
			bool result = true;
			int num = this.licensing.InsertPlugin(licenseCode, this.GetFeatureName(feature), ref value);
			if (num < 0)
			{
				this.HandleError(num, false);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// This getter and the three below ignore the licensing return code and return the initial
		/// empty string or 0 when the call does not set a value.
		/// </summary>
		internal string GetLicenseString()
		{
			string value = string.Empty;
			this.licensing.AddStore(ref value);
			return value;
		}

		internal int GetLicenseCount()
		{
			int value = 0;
			this.licensing.CloneDatabase(ref value);
			return value;
		}

		internal string GetLicenseText()
		{
			string value = string.Empty;
			this.licensing.OpenPath(ref value);
			return value;
		}

		internal int GetLeaseRemaining()
		{
			int value = 0;
			this.licensing.CloneDockingPane(ref value);
			return value;
		}

		/// <summary>
		/// Recomputed on every access by comparing a value derived from this instance with
		/// DockingPaneService(40). CheckLicense reads it only after its cheaper conditions pass.
		/// </summary>
		internal bool IsBlockedHost
		{
			get
			{
				return AssemblyQueue.DeployResource(MemoryFactory.DeployResource(FunctionManager.DeployResource(this)), DockingPaneService.DeployResource(40));
			}
		}

		private void Synchronize()
		{
			int num = this.licensing.ReplaceLine();
			if (num < 0)
			{
				this.HandleError(num, false);
			}
		}

		/// <summary>
		/// Re-reads the settings file on each call through LoadCredentials, so StoreLicenseSettings
		/// and the feature checks read the file many times. The result is replaced by
		/// DockingPaneService(55) when FormOptions returns true for it.
		/// </summary>
		private string GetActivationCode()
		{
			string result = string.Empty;
			DockingPaneType dockingPaneType = this.LoadCredentials();
			if (dockingPaneType != null)
			{
				result = AspectProvider.DeployResource(dockingPaneType);
			}
			if (FormOptions.DeployResource(result))
			{
				result = DockingPaneService.DeployResource(55);
			}
			return result;
		}

		/// <summary>
		/// Compares the node text to a decoded value with OrdinalIgnoreCase. It returns false when
		/// the file is missing or any step throws.
		/// </summary>
		internal bool IsActivated()
		{
			this.GetSettingsPaths(out string folder, out string file);
			if (!LineFactory.DeployResource(folder) || !VectorTable.DeployResource(file))
			{
				return false;
			}
			try
			{
				XmlDocument document = new XmlDocument();
				document.Load(file);
				string text = OptionsSettings.DeployResource(ViewOptions.DeployResource(document, this.textDecoder.ProcessSolution(EncodedCheckStateNode, 23, '\0')));
				string text2 = this.textDecoder.ProcessSolution(EncodedCheckStateValue, 26, '\0');
				return string.Equals(text, text2, StringComparison.OrdinalIgnoreCase);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// When OpenBitmap returns 0, the license is deactivated with the activation code, as
		/// Deactivate does; otherwise the client is unregistered. Return codes are ignored.
		/// </summary>
		internal void ReleaseLicense()
		{
			if (this.releaseSuppressed)
			{
				return;
			}
			if (this.licensing.OpenBitmap() == 0)
			{
				this.licensing.ProcessSolution(this.GetActivationCode());
				return;
			}
			this.licensing.UnregisterClient();
		}

		internal void SendActivationInfo()
		{
			this.licensing.EnableSolution(this.GetActivationCode(), DockingPaneService.DeployResource(72), DockingPaneService.DeployResource(77), DockingPaneService.DeployResource(82), DockingPaneService.DeployResource(85), DockingPaneService.DeployResource(106));
		}

		internal void Deactivate()
		{
			this.licensing.ProcessSolution(this.GetActivationCode());
		}

		private void SetLogging(PathInfo.PageStream level)
		{
			this.licensing.ProcessSolution(level);
		}

		private int GetStatusCode()
		{
			return this.licensing.OpenBitmap();
		}

		/// <summary>
		/// Same flow as MarkActivated, but with a different node and value. ValidateLicense calls
		/// it for revoked or disabled results.
		/// </summary>
		internal void MarkReturned()
		{
			this.GetSettingsPaths(out string folder, out string file);
			if (!LineFactory.DeployResource(folder) || !VectorTable.DeployResource(file))
			{
				return;
			}
			try
			{
				XmlDocument document = new XmlDocument();
				document.Load(file);
				TextFileStack.DeployResource(ViewOptions.DeployResource(document, this.textDecoder.ProcessSolution(EncodedClearStateNode, 23, '\0')), this.textDecoder.ProcessSolution(EncodedReturnedValue, 26, '\0'));
				ReferenceSerializer.DeployResource(document, file);
			}
			catch
			{
			}
		}

		/// <summary>
		/// The code is passed to licensing without checking the result, and Synchronize then
		/// records any negative result as a message.
		/// </summary>
		internal void ActivateCode()
		{
			this.PrepareActivation();
			string arg = this.GetActivationCode();
			this.licensing.DeployResource(arg);
			this.Synchronize();
		}

		internal int CheckLicense(bool verifySaved = true)
		{
			int status = 0;
			// When a saved activation is required and the file does not show one, it returns
			// PROD_RETURNED_LICENSE without querying licensing.
			if (verifySaved && !this.IsActivated())
			{
				this.licenseStatus = PathInfo.AssistantProvider.PROD_RETURNED_LICENSE;
				return (int)this.licenseStatus;
			}
			bool flag = true;
			this.ReadStatus(ref status);
			// Status -70 activates silently, then reads the status again. Status -1, or -6 while
			// the file still shows activation, activates with the saved code, validating only when
			// ClearDialog returns 0. In that case flag is cleared so ValidateLicense is skipped
			// below. Without saved credentials, the status is left as read.
			if (status == -70 || status == -1 || (status == -6 && this.IsActivated()))
			{
				DockingPaneType dockingPaneType = this.LoadCredentials();
				if (dockingPaneType != null)
				{
					if (status == -70)
					{
						this.ActivateSilently(AspectProvider.DeployResource(dockingPaneType), BuilderList.DeployResource(dockingPaneType));
						this.ReadStatus(ref status);
					}
					else
					{
						bool flag2 = this.licensing.ClearDialog() == 0;
						this.Activate(AspectProvider.DeployResource(dockingPaneType), BuilderList.DeployResource(dockingPaneType), flag2);
						PathInfo.DeployResource();
						this.ReadStatus(ref status);
						flag = false;
					}
				}
			}
			// Status -2 always throws through HandleError.
			if (status == -2)
			{
				this.HandleError(status, true);
			}
			// Only positive statuses other than 15 on an unblocked host are validated. Because the
			// status is passed as fallback, a ClearDialog failure keeps it; for example, 3 stays
			// 3.
			if (status > 0 && flag && !this.IsBlockedHost && status != 15)
			{
				status = this.ValidateLicense(false, status);
			}
			// Status 0 leaves licenseStatus unchanged; any other value, including negative ones,
			// is cast and stored.
			if (status != 0)
			{
				this.licenseStatus = (PathInfo.AssistantProvider)status;
			}
			return status;
		}

		internal bool IsLicenseValid
		{
			get
			{
				return EmulatorProvider.DeployResource(this.LicenseStatus);
			}
		}

		/// <summary>
		/// Returns pairs of decoded name and feature, in checkedFeatures order, for each checked
		/// feature that IsFeatureAvailable accepts.
		/// </summary>
		internal IList<Tuple<string, Feature>> GetAvailableFeatures()
		{
			List<Tuple<string, Feature>> list = ServerFactory.DeployResource();
			this.LoadFeatureSelection();
			Feature[] array = this.checkedFeatures;
			foreach (Feature item in array)
			{
				if (this.IsFeatureAvailable(item))
				{
					DialogDictionary.DeployResource(list, Tuple.Create(this.GetFeatureName(item), item));
				}
			}
			return list;
		}

		/// <summary>
		/// Activation errors are recorded rather than thrown. With validate true, ValidateLicense
		/// runs with throwOnError true and a fallback of -1. Only a PROD_ABL or PROD_ABL_CONCURRENT
		/// result builds credentials from the password and code and passes them to SaveCredentials.
		/// </summary>
		internal void Activate(string licenseCode, string password, bool validate = true)
		{
			licenseCode = ReferenceDictionary.DeployResource(licenseCode);
			int num = this.licensing.TestAction(licenseCode, password);
			if (num < 0)
			{
				this.HandleError(num, false);
			}
			if (!validate)
			{
				return;
			}
			PathInfo.AssistantProvider status = (PathInfo.AssistantProvider)this.ValidateLicense(true, -1, licenseCode);
			if (status == PathInfo.AssistantProvider.PROD_ABL || status == PathInfo.AssistantProvider.PROD_ABL_CONCURRENT)
			{
				DockingPaneType dockingPaneType = new DockingPaneType();
				TextFileDesigner.DeployResource(dockingPaneType, password);
				OutlineStream.DeployResource(dockingPaneType, licenseCode);
				this.SaveCredentials(dockingPaneType);
			}
		}

		/// <summary>
		/// FreeGroup is called even when TestAction failed, and there is no validation step.
		/// </summary>
		internal void ActivateSilently(string licenseCode, string password)
		{
			licenseCode = ReferenceDictionary.DeployResource(licenseCode);
			int num = this.licensing.TestAction(licenseCode, password);
			if (num < 0)
			{
				this.HandleError(num, false);
			}
			this.licensing.FreeGroup();
		}

		internal bool IsExpired()
		{
			// True for five statuses: expired, product expired, credential check, subscription
			// expired and returned license.
			if (this.LicenseStatus != PathInfo.AssistantProvider.PROD_EXPIRED && this.LicenseStatus != PathInfo.AssistantProvider.PROD_PRODEXPIRED && this.LicenseStatus != PathInfo.AssistantProvider.PROD_SHAFER_CREDCHECK && this.LicenseStatus != PathInfo.AssistantProvider.PROD_SUBSCRIPTION_EXPIRED)
			{
				return this.LicenseStatus == PathInfo.AssistantProvider.PROD_RETURNED_LICENSE;
			}
			return true;
		}

		internal DeviceFactory Config
		{
			get
			{
				return this.config;
			}
		}

		/// <summary>
		/// Holds the enum's default value until CheckLicense stores a nonzero status.
		/// </summary>
		internal PathInfo.AssistantProvider LicenseStatus
		{
			get
			{
				return this.licenseStatus;
			}
		}
	}
}
