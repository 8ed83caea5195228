using CI.ApplicationSettings;
using PrideZa.Diagnostics;
using PrideZa.FileLocking;
using PrideZa.SettingsStore.Services_Refactor;
using System;
using System.IO;
using System.Xml.Serialization;

namespace PrideZa.SettingsStore.Services
{
	/// <summary>
	/// Represents a settings instance of a known type.
	/// </summary>
	/// <typeparam name="T">The type.</typeparam>
	public class PersistentSettings<T> : IPersistentSettings<T> where T : ISettings
	{
		/// <summary>
		/// Logger shared by all closed generic types of this class.
		/// </summary>
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("common.sharedsettings.persistentsettings");

		private string projectDir;

		private ISettingsTemplatesIOHelper settingsTemplatesIOHelper;

		/// <summary>
		/// Gets or sets the cache for the settings.
		/// </summary>
		private T settingsCache { get; set; }

		/// <summary>
		/// Represents an event triggered when this settings instance is changed.
		/// </summary>
		public event EventHandler<SettingsChangeEventArgs<ISettings>> SettingsChangeEvent;

		/// <summary>
		/// Constructs a new persistent settings instance for the given project directory.
		/// </summary>
		public PersistentSettings(string projectDir)
		{
			// Nothing is read here; the file is first loaded on the first GetSettings call.
			ideaLogger.LogDebug($"method: Constructor; creating setting for {typeof(T).Name}");
			this.projectDir = projectDir;
			this.settingsTemplatesIOHelper = new SettingsTemplatesIOHelper();
		}

		/// <summary>
		/// Currently valid settings loaded from the project settings store. 
		/// If the settings can't be read, returns the default value of the T type.
		/// </summary>
		public T GetSettings(bool useCache = true)
		{
			// The cached value is returned as the same instance, so changes a caller makes to it
			// are seen by later callers before anything is saved.
			if (useCache && settingsCache != null)
			{
				return settingsCache;
			}

			string filePath = GetSettingsFilePath();
			ideaLogger.LogDebug($"method: {nameof(GetSettings)}; reading shared settings of type '{typeof(T).Name}' from '{filePath}'...");

			if (!File.Exists(filePath))
			{
				ideaLogger.LogDebug($"method: {nameof(GetSettings)}; returning a default settings value failed - the file '{filePath}' does not exist.");
				return default;
			}

			try
			{
				using (var fs = new ExclusiveFileStream(filePath, FileMode.OpenOrCreate))
				{
					Type type = typeof(T);
					var xmlSerializer = new XmlSerializer(type);
					object xmlData = xmlSerializer.Deserialize(fs);
					// The result of ChangeType is discarded; the cast on the next line is what
					// enforces the type.
					Convert.ChangeType(xmlData, type);
					T data = (T)xmlData;
					settingsCache = data;
					return data;
				}
			}
			catch (Exception exc)
			{
				ideaLogger.LogDebug($"method: {nameof(GetSettings)}; returning a default settings value failed due to serialization error. Error msg: {exc.Message}");
				return default;
			}
		}

		/// <summary>
		/// Saves the passed settings to the project settings store.
		/// </summary>
		/// <param name="settings">The settings to save.</param>
		public void SaveSettings(ISettings settings)
		{
			if (settings != null)
			{
				string filePath = GetSettingsFilePath();
				ideaLogger.LogDebug($"method: {nameof(SaveSettings)}; saving shared settings of type '{typeof(T).Name}' to '{filePath}'");

				string directoryPath = Path.GetDirectoryName(filePath);
				if (!Directory.Exists(directoryPath))
				{
					ideaLogger.LogInformation($"method: {nameof(SaveSettings)}; Saving application settings of type '{typeof(T).Name}' - non-existing directory in path '{filePath}'");
					Directory.CreateDirectory(directoryPath);
				}

				// The cache is updated and the event raised only after a successful write, so a
				// failed save leaves both unchanged.
				if (this.settingsTemplatesIOHelper.SerializeData(settings, filePath))
				{
					// Throws if the passed settings are not of type T;
					// PersistentApplicationSettings only passes settings whose settings type
					// matches.
					settingsCache = (T)settings;
					RaiseSettingsChangeEvent((T)settings);
				}
			}
		}

		/// <summary>
		/// Gets the settings type corresponding to the T type of this instance.
		/// </summary>
		/// <returns>The type.</returns>
		public SettingsType GetSettingsType()
		{
			// The result decides both lookup in PersistentApplicationSettings and the file name.
			// Any unmapped T is reported as Code.
			Type SType = typeof(T);
			if (SType == typeof(CI.ApplicationSettings.Code.CodeSettings))
			{
				return SettingsType.Code;
			}
			else if (SType == typeof(CI.ApplicationSettings.Cost.CostSettings))
			{
				return SettingsType.Cost;
			}
			else if (SType == typeof(CI.ApplicationSettings.PreDesign.PDSettings))
			{
				return SettingsType.PreDesign;
			}
			else if (SType == typeof(CI.ApplicationSettings.Solver.SolverSettings))
			{
				return SettingsType.Solver;
			}
			else if (SType == typeof(CI.ApplicationSettings.Concrete.ConcreteSettings))
			{
				return SettingsType.Concrete;
			}
			else
			{
				return SettingsType.Code; // default
			}
		}

		/// <summary>
		/// Constructs the complete path to the settings file.
		/// </summary>
		/// <returns>The settings file path.</returns>
		private string GetSettingsFilePath()
		{
            // same for design model and concrete setup model
            string filename = $"{GetSettingsType()}Settings";
			// Example: PersistentSettings<CostSettings> writes
			// <projectDir>\<CCM_ProjectSettingsDir>\CostSettings.ideasettings.
			return this.projectDir + "\\" + SyneLin.Constants.CCM_ProjectSettingsDir + "\\" + filename + ".ideasettings";
		}

		/// <summary>
		/// Raises the settings change event.
		/// </summary>
		/// <param name="settings">The changed settings.</param>
		private void RaiseSettingsChangeEvent(T settings)
		{
			if (this.SettingsChangeEvent != null)
			{
				this.SettingsChangeEvent?.Invoke(this, new SettingsChangeEventArgs<ISettings>(settings));
			}
		}
	}
}
