/*
 * Keeps settings templates as XML files under LocalApplicationData\SYNELIN\<templateDir>\<settings
 * type>\<code type>, while SettingsTemplatesConfigHandler keeps each template's name and default
 * flag. Creating a template serializes the settings through the IO helper and then records a
 * config item. Listing merges built-in factory templates with those files on disk that also have a
 * config entry. Loading deserializes a file with XmlSerializer for the class picked from the
 * SettingsType. Renaming and deleting change the file first and then the config, so config entries
 * follow the files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CI.ApplicationSettings;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using PrideZa.FileLocking;
using PrideZa.SettingsStore.BasicTypes;
using PrideZa.SettingsStore.Services_Refactor;
using PrideZa.SettingsStore.SettingsFactory;

namespace PrideZa.SettingsStore.Services
{
	public class TemplatesOnDisk : ISettingsTemplateRepository
	{
        private readonly IIdeaLogger ideaLogger;
		/// <summary>
		/// Folder segment placed under SYNELIN in every template path; the config handler is built
		/// with the same value.
		/// </summary>
		private string templateDir;
		private ISettingsTemplatesIOHelper settingsTemplatesIOHelper;
		private SettingsTemplatesConfigHandler configHandler;

        /// <summary>
        /// Builds its own IO helper and config handler instead of receiving them, so every instance
        /// made with the same directory name works on the same files.
        /// </summary>
        public TemplatesOnDisk(string templateDir)
		{
            ideaLogger = IdeaDiagnostics.GetLogger("prideza.settingsstore.services.templatesondisk");
			this.templateDir = templateDir;
			settingsTemplatesIOHelper = new SettingsTemplatesIOHelper();
			configHandler = new SettingsTemplatesConfigHandler(templateDir);
		}

        /// <summary>
        /// A null templateName produces the factory file name plus a unit suffix. For example,
        /// Metric settings give "Factory settings template &lt;design code name&gt; -
        /// Metric.ideasettings", while the default unit system adds no suffix.
        /// </summary>
        public void CreateSettingsTemplate(ISettings settings, CodeType codeType, string templateName = null,
			bool isDefault = false)
        {
            ideaLogger.LogDebug($"method:CreateSettingsTemplate; type of settings = '{settings?.GetType().Name}', codeType = {codeType}, templateName = {templateName}, isDefault = {isDefault}");

            // Null settings are ignored silently, and nothing is logged beyond the debug line.
            if (settings == null)
	            return;

			//based on the current units add to name the "Metric" or "Imperial"
			string unitsAppendix = settings.UnitSystem != default(CI.Units.EUnitSystem) ?
				" - "+ settings.UnitSystem.ToString() :
				string.Empty;

			string filePath = CreateSettingsTemplateFilePath(settings.GetSettingsType(), codeType, templateName,
				unitsAppendix);
			// An existing template is never overwritten, and in that case the config is left
			// untouched too.
			if(File.Exists(filePath))
				return;

			//In case the directory does not exist create it
			string directoryPath = Path.GetDirectoryName(filePath);
			// A missing directory is logged as an error but is then created, so the write below
			// can go ahead.
			if (!Directory.Exists(directoryPath))
			{
                ideaLogger.LogError("TemplatesOnDisk.CreateSettingsTemplate - directory " + directoryPath + " in path:" + filePath + " does not exist'");
				Directory.CreateDirectory(directoryPath);
			}

			bool wasOperationSuccess = settingsTemplatesIOHelper.SerializeData(settings, filePath);
			// If serialization fails, the config entry is skipped, so the listing never shows a
			// template that has no file.
			if (!wasOperationSuccess)
				return;

			// When no name is given, the file name without its extension is used, which is the
			// same key GetSettingsTemplates uses to match files to config entries.
			var settingsConfigItem = new SettingsTemplateConfigItem { Name = templateName ?? Path.GetFileNameWithoutExtension(filePath), IsDefault = isDefault };
			configHandler.UpdateDefaultTemplatesConfigFile(settings.GetSettingsType(), codeType, settingsConfigItem,
				(items, newAddedItem) => configHandler.AddSettingsTemplateInfo(items, newAddedItem));
        }

		/// <summary>
		/// Only the config is changed; no template file is checked or touched.
		/// </summary>
		public void SetSettingsTemplateAsDefault(SettingsType settingsType, CodeType codeType, ISettingsTemplateInfo settingsTemplateInfo)
        {
            ideaLogger.LogDebug($"method:SetSettingsTemplateAsDefault; type of settings = '{settingsType}', codeType = {codeType}, templateName = {settingsTemplateInfo.Name}");

            configHandler.UpdateDefaultTemplatesConfigFile(settingsType, codeType,
				MapToSettingsConfigItem(settingsTemplateInfo), (items, newAddedItem) => configHandler.SetSettingsTemplateInfoAsDefault(items, newAddedItem));
		}

		public List<SettingsTemplateInfo> GetSettingsTemplates(SettingsType settingsType, CodeType codeType)
		{
			var settingsTemplateInfo = configHandler.GetSettingTemplateDefaults(settingsType, codeType);
			// A null config result means the disk is not managed. In that case the factory
			// templates take the default roles and any template files are ignored.
			bool isFileManaged = settingsTemplateInfo != null;

            //Factory settings are predefined and aren't available as a file on the disk
            var designCodeName = new SettingsFactoryCreator(codeType).CreateSettingsFactory().GetDesignCodeName();

            List<SettingsTemplateInfo> templatesInfo = new List<SettingsTemplateInfo>();

			//Factory settings permanent templates
			switch (settingsType)
			{
                case SettingsType.CostSettings:
                    // The cost factory template is the default when there is no config, or when no
                    // config entry is marked as default.
                    templatesInfo.Add(new SettingsTemplateInfo("Factory settings template " + designCodeName,
	                    !isFileManaged || !settingsTemplateInfo.Any(t => t.IsDefault), true));
					break;
				case SettingsType.PreDesignSettings:
                    string metricTemplateName = "Factory settings template " + designCodeName + " - Metric";
                    // Without config, Metric is the default and Imperial is not. With config, each
                    // flag is read from the entry with that exact name, and a missing entry counts
                    // as false.
                    var isDefaultMetric = isFileManaged
					   ? settingsTemplateInfo.Find(t => t.Name.Equals(metricTemplateName))?.IsDefault
						?? false
					   : true;
					templatesInfo.Add(new SettingsTemplateInfo(metricTemplateName, isDefaultMetric, true, CI.Units.EUnitSystem.Metric));
                    string imperialTemplateName = "Factory settings template " + designCodeName + " - Imperial";
                    var isDefaultImperial = isFileManaged
					  ? settingsTemplateInfo.Find(t => t.Name.Equals(imperialTemplateName))?.IsDefault
						?? false
					  : false;
					templatesInfo.Add(new SettingsTemplateInfo(imperialTemplateName, isDefaultImperial, true, CI.Units.EUnitSystem.Imperial));

                    // Both pre-design factory entries are written back to the config on every
                    // listing, carrying the flags just worked out.
                    configHandler.UpdateDefaultTemplatesConfigFile(SettingsType.PreDesignSettings, codeType,
						new SettingsTemplateConfigItem { Name = metricTemplateName, IsDefault = isDefaultMetric },
						(items, newAddedItem) => configHandler.AddSettingsTemplateInfo(items, newAddedItem));

					configHandler.UpdateDefaultTemplatesConfigFile(SettingsType.PreDesignSettings, codeType,
						new SettingsTemplateConfigItem { Name = imperialTemplateName, IsDefault = isDefaultImperial },
						(items, newAddedItem) => configHandler.AddSettingsTemplateInfo(items, newAddedItem));
					break;
				// Code settings get no factory template and can list only files.
				case SettingsType.CodeSettings:
					break;
			}

			//Template from file
			string directoryPath = GetTemplateDirectoryFullPath(settingsType, codeType);
			ideaLogger.LogDebug($"method:GetSettingsTemplates; type of settings = '{settingsType}', codeType = {codeType}");
			// A file is listed only if a config entry has its exact name. It takes that entry's
			// default flag and is marked as not a factory template.
			if (Directory.Exists(directoryPath) && isFileManaged)
			{
				IList<string> fileNames = Directory.GetFiles(directoryPath, "*.ideasettings");
				if (fileNames.Count > 0)
				{
					foreach (var fileName in fileNames)
					{
						string templateName = Path.GetFileNameWithoutExtension(fileName);
						var settingItem = settingsTemplateInfo.Find(t => t.Name == templateName);
						if (settingItem != null)
							templatesInfo.Add(new SettingsTemplateInfo(templateName, settingItem.IsDefault, false));
					}
				}
			}

			return templatesInfo;
		}

		/// <summary>
		/// The templates of a kind for the design code named as its country code prints it (020's
		/// OpenProjectAction), whose name is a library code's name as well.
		/// </summary>
		public List<SettingsTemplateInfo> GetTemplates(SettingsType settingsType, string codeName)
		{
			// Resolves the name to a CodeType and then lists templates exactly as
			// GetSettingsTemplates does.
			return GetSettingsTemplates(settingsType, CodeTypeOfName(codeName));
		}

		/// <summary>
		/// The design code of a country code's name (any of its names: a code with several names prints
		/// as any of them), through the country codes' map; a name that is no country code is a code type's.
		/// </summary>
		internal static CodeType CodeTypeOfName(string codeName)
		{
			// A country code name is tried first. Any other string must be a CodeType member name,
			// otherwise Enum.Parse throws ArgumentException.
			return Enum.TryParse(codeName, out GALVENO.CountryCode countryCode)
				? CI.Common.CountryCodeExtensions.GetCodeType(countryCode)
				: (CodeType)Enum.Parse(typeof(CodeType), codeName);
		}

		public ISettings GetSettingsFromTemplate(SettingsType settingsType, CodeType codeType, string templateName)
		{	
			// An empty path comes back when no file matches, so File.Exists fails and the warning
			// branch returns null.
			string settingsTemplateFilePath = GetSettingsTemplateFilePath(settingsType, codeType, templateName);
            ideaLogger.LogDebug($"method:GetSettingsFromTemplate; type of settings = '{settingsType}', codeType = {codeType}, " +
				$"templateName = '{templateName}', settingsTemplateFilePath = '{settingsTemplateFilePath}'");
            
			if(File.Exists(settingsTemplateFilePath))
			{
				object deserializeObj = null;
				using (var stream = new ExclusiveFileStream(settingsTemplateFilePath, FileMode.OpenOrCreate))
				{
					Type settingsType1 = GetSettingsType(settingsType);
					XmlSerializer deserializer = new XmlSerializer(settingsType1);
					deserializeObj = deserializer.Deserialize(stream);
					//Type convert to see if type is right... else raise exception
					Convert.ChangeType(deserializeObj, settingsType1);
				}


				// Gives null if the deserialized object does not implement ISettings.
				return deserializeObj as ISettings;
			}
			else
			{
                ideaLogger.LogWarning($"Template '{settingsTemplateFilePath}' doesn't exist");
				return null;
			}
		}

		/// <summary>
		/// File.Move throws if the old file is missing or the new name already exists, and then the
		/// config rename below never runs.
		/// </summary>
		public void RenameSettingsTemplate(SettingsType settingsType, CodeType codeType, string oldTemplateName,
			string newTemplateName)
        {
            ideaLogger.LogDebug($"method:RenameSettingsTemplate; type of settings = '{settingsType}', ', codeType = {codeType}', " +
				$"oldTemplateName ='{oldTemplateName}', newTemplateName = '{newTemplateName}'");

			string directoryPath = GetTemplateDirectoryFullPath(settingsType, codeType);
			var files = Directory.GetFiles(directoryPath, "*").Select(Path.GetFileName).ToList();
			var selectedTemplateName = files.FirstOrDefault(templateName => Path.GetFileNameWithoutExtension(templateName)
				.Equals(oldTemplateName));
			
			//If template doesn't exists an exception will be shown from File.Move
			string oldFilePath = directoryPath + "\\" + oldTemplateName + ".ideasettings";
			string newFilePath = directoryPath + "\\" + newTemplateName + ".ideasettings";
			File.Move(oldFilePath, newFilePath);

			// This runs only after a successful move, so the config name always matches a file
			// that exists.
			configHandler.RenameDefaultTemplatesConfigFile(settingsType, codeType, oldTemplateName, newTemplateName);
		}

		public void DeleteSettingsTemplate(SettingsType settingsType, CodeType codeType, string templateName)
		{
            ideaLogger.LogDebug($"method:DeleteSettingsTemplate; type of settings = '{settingsType}', ', codeType = {codeType}', " +
                                $"templateName ='{templateName}'");

			string fileFullPath = GetTemplateDirectoryFullPath(settingsType, codeType) +
			                           "\\" + templateName + ".ideasettings";

			// The config entry is removed only together with an existing file. A missing file only
			// logs a warning and leaves the config as it is.
			if (File.Exists(fileFullPath))
			{
				File.Delete(fileFullPath);
				configHandler.DeleteDefaultTemplatesConfigFile(settingsType, codeType, templateName);
			}
			else
			{
				ideaLogger.LogWarning("TemplatesOnDisk.DeleteSettingsTemplate failed - file does not exist.");
			}
		}

		private string GetTemplateDirectoryFullPath(SettingsType settingsType, CodeType codeType)
		{
			// Example: templateDir "T", CostSettings and code type X give
			// "<LocalApplicationData>\SYNELIN\T\CostSettings\X".
			string myDocumentsFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
			string fileFullPath = myDocumentsFilePath + "\\SYNELIN\\" + templateDir + "\\" + settingsType.ToString() +
			                           "\\" + codeType;

			return fileFullPath;
		}

        private string CreateSettingsTemplateFilePath(SettingsType settingsType, CodeType codeType,
			string templateName, string appendix = null)
        {
            string myDocumentsFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            var designCodeName = new SettingsFactoryCreator(codeType).CreateSettingsFactory().GetDesignCodeName();
            // The factory name follows the same pattern GetSettingsTemplates builds, so factory
            // files written here line up with the names listed there; a null appendix adds
            // nothing.
            string formattedTemplateName = templateName == null
                ? "Factory settings template " + designCodeName + appendix
                : templateName;
            
			// This is the same layout as GetTemplateDirectoryFullPath, written with string.Format
			// and with the file name appended.
			string fileFullPath = string.Format(@"{0}\SYNELIN\{1}\{2}\{3}\{4}{5}", myDocumentsFilePath, templateDir, settingsType.ToString(), 
				codeType, formattedTemplateName, ".ideasettings");
            return fileFullPath;
		}

		private string GetSettingsTemplateFilePath(SettingsType settingsType, CodeType codeType, string fileName = null)
		{
			var fileDirectoryPath = GetTemplateDirectoryFullPath(settingsType, codeType);
			// Matching ignores the extension, so the first file of any extension whose base name
			// equals fileName is used. Directory.GetFiles throws if the directory does not exist.
			var files = Directory.GetFiles(fileDirectoryPath, "*")
				.Select(Path.GetFileName)
				.ToList();
			string exactFileName = files.FirstOrDefault(st => Path.GetFileNameWithoutExtension(st) == fileName);

			if (String.IsNullOrEmpty(exactFileName))
				return String.Empty;
			else
				return fileDirectoryPath + "\\" + exactFileName;
		}
        
        /// <summary>
        /// Maps the enum to the concrete class to deserialize, and returns null for any other
        /// value.
        /// </summary>
        private Type GetSettingsType(SettingsType settingsType)
        {
            switch (settingsType)
            {
                case SettingsType.CodeSettings:
                    return typeof(CI.ApplicationSettings.Code.CodeSettings);
                case SettingsType.CostSettings:
                    return typeof(CI.ApplicationSettings.Cost.CostSettings);
                case SettingsType.PreDesignSettings:
                    return typeof(CI.ApplicationSettings.PreDesign.PDSettings);
                default:
                    return null;
            }
        }

		/// <summary>
		/// Copies only the name and default flag; other template info is not carried into the
		/// config.
		/// </summary>
		private SettingsTemplateConfigItem MapToSettingsConfigItem(ISettingsTemplateInfo settingsTemplateInfo)
		{
			return new SettingsTemplateConfigItem
				{ Name = settingsTemplateInfo.Name, IsDefault = settingsTemplateInfo.IsDefault };
		}
	}
}
