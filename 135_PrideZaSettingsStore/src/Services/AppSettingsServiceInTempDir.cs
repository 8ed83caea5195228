/*
 * Keeps application settings as XML files in two places: per-project settings files under the
 * project directory, and reusable templates under LocalApplicationData\SYNELIN\<tempDir>\<settings
 * type>\<code type>. A template's extension alone marks whether it is the default one, so listing,
 * renaming, defaulting and deleting work directly on files. GetSettings answers from an in-memory
 * cache keyed by SettingsType before reading the project file; SaveSettings writes the file,
 * replaces the cache entry and raises SettingsChangeEvent. InitializeAppSettings seeds factory
 * templates when no default template exists, and otherwise copies project settings, or the default
 * template, into the project settings file.
 */
using CI.ApplicationSettings;
using CI.ApplicationSettings.Cost;
using CI.ApplicationSettings.PreDesign;
using CI.Units;
using SyneLin.WsLibCssService;
using PrideZa.SettingsStore.SettingsFactory;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using static SyneLin.Constants;

namespace PrideZa.SettingsStore.Services
{
  public class AppSettingsServiceInTempDir : IAppSettingsService
  {
    #region Private Properties

    /// <summary>
    /// GetSettingsTemplates flags a template as a factory one when its name contains this text
    /// (case-sensitive), which every name built from the factory prefix does.
    /// </summary>
    private const string factoryStr = "Factory";
    /// <summary>
    /// A file counts as default when its extension contains this, which matches
    /// .defaultideasettingstemplate but not .ideasettingstemplate.
    /// </summary>
    private const string defaultStr = "default";
    /// <summary>
    /// Folder under projDir that GetSettingsFromCurrentProject reads from.
    /// </summary>
    private const string applicationSettingsStr = "ApplicationSettings";
    /// <summary>
    /// Prefix of generated factory template names: prefix, space, code name, space, then an
    /// optional unit-system appendix.
    /// </summary>
    private const string factorySettingsTemplateStr = "Factory settings template";
    private const string settingsStr = "Settings";
    /// <summary>
    /// Project settings file names are the SettingsType name plus "Settings" plus this, e.g.
    /// CostSettings.ideasettings.
    /// </summary>
    private const string settingsExtension = ".ideasettings";
    /// <summary>
    /// Swapping between this extension and the plain template extension is how a template gains or
    /// loses default status.
    /// </summary>
    private const string defaultTemplateExtension = ".defaultideasettingstemplate";
    private const string templateExtension = ".ideasettingstemplate";

    /// <summary>
    /// Used as a folder name inside LocalApplicationData\SYNELIN, not as a full path; GetSource
    /// returns it as is.
    /// </summary>
    private string tempDir { get; }
    /// <summary>
    /// Root for the project settings files written by SaveSettings and read by GetSettings.
    /// </summary>
    private string projDir { get; }

    /// <summary>
    /// Filled only by SaveSettings; a miss in GetSettings reads the file but does not add it here.
    /// </summary>
    private Dictionary<SettingsType, ISettings> SettingsCache { get; set; } = new Dictionary<SettingsType, ISettings>();
    #endregion Private Properties

    public static readonly string DefaultValueHeader = "DefaultValueHeader";

    #region Constructors

    public AppSettingsServiceInTempDir(string tempDir, string projDir)
    {
      this.tempDir = tempDir;
      this.projDir = projDir;
    }

    #endregion Constructors

    #region Public Events

    public event EventHandler<SettingsChangeEventArgs> SettingsChangeEvent;

    #endregion Public Events

    #region Public Methods


    /// <summary>
    /// Create settings template
    /// </summary>
    /// <param name="settings">Settings</param>
    /// <param name="settingsType">Settings type</param>
    /// <param name="codeType">Code type</param>
    /// <param name="templateName">Template name</param>
    public void CreateSettingsTemplate(ISettings settings, SettingsType settingsType, CodeType codeType, string templateName)
    {
      // Always writes the non-default extension, and FileMode.Create replaces a template of the
      // same name; the target directory must already exist because nothing here creates it.
      var targetFileFullPath = GetNewTemplateFilePath(settingsType, codeType, templateName);
      SerializeData(settings, targetFileFullPath);
    }

    /// <summary>
    /// Rename settings template
    /// </summary>
    /// <param name="settingsType">Settings type</param>
    /// <param name="codeType">Code type</param>
    /// <param name="oldTemplateName">Old template name</param>
    /// <param name="newTemplateName">New template name</param>
    public void RenameSettingsTemplate(SettingsType settingsType, CodeType codeType, string oldTemplateName, string newTemplateName, bool isDefault)
    {
      // The caller must say whether the template is the default so the right file is found and
      // keeps its default extension; File.Move throws if the old file is missing or the new name
      // is taken.
      var ext = isDefault ? defaultTemplateExtension : templateExtension;
      var templatesDirPath = GetTemplateDirectoryPath(settingsType, codeType);
      var oldFilePath = templatesDirPath + @"\" + oldTemplateName + ext;
      var newFilePath = templatesDirPath + @"\" + newTemplateName + ext;
      File.Move(oldFilePath, newFilePath);
    }

    /// <summary>
    /// Set settings template as default
    /// </summary>
    /// <param name="settingsType">Settings type</param>
    /// <param name="codeType">Code type</param>
    /// <param name="templateName">Template name</param>
    public void SetSettingsTemplateAsDefault(SettingsType settingsType, CodeType codeType, string templateName)
    {
      // Demotes every current default before promoting the new one, so at most one default file
      // exists.
      foreach (var defaultFile in Directory.GetFiles(GetTemplateDirectoryPath(settingsType, codeType), "*.defaultideasettingstemplate").ToList())
        File.Move(defaultFile, Path.ChangeExtension(defaultFile, templateExtension));
      // The plain-extension path is used, so the named template must exist as a non-default file;
      // if it was the current default, the loop above has just demoted it and the move still finds
      // it.
      var newDefaultFile = GetSettingsTemplateFilePath(settingsType, codeType, templateName);
      File.Move(newDefaultFile, Path.ChangeExtension(newDefaultFile, defaultTemplateExtension));
    }

    /// <summary>
    /// Delete settings template
    /// </summary>
    /// <param name="settingsType">Settings type</param>
    /// <param name="codeType">Code type</param>
    /// <param name="templateName">Template name</param>
    public void DeleteSettingsTemplate(SettingsType settingsType, CodeType codeType, string templateName)
    {
      // Only the non-default extension is targeted, so a default template is not removed by name;
      // a missing file is ignored.
      var targetFileFullPath = GetTemplateDirectoryPath(settingsType, codeType) + @"\" + templateName + templateExtension;
      if (File.Exists(targetFileFullPath))
      {
        File.Delete(targetFileFullPath);
      }
    }

    /// <summary>
    /// Get settings from template
    /// </summary>
    /// <param name="settingsType">Settings type</param>
    /// <param name="codeType">Code type</param>
    /// <param name="templateName">Template name</param>
    /// <returns>Settings or null</returns>
    public ISettings GetSettingsFromTemplate(SettingsType settingsType, CodeType codeType, string templateName)
    {
      // Check if exist special file
      var targetFileFullPath = GetSettingsTemplateFilePath(settingsType, codeType, templateName);
      // The non-default file is tried first and the default one second; a null or empty name
      // resolves to the factory template name.
      if (File.Exists(targetFileFullPath))
      {
        object settings = null;
        using (Stream reader = new FileStream(targetFileFullPath, FileMode.Open, FileAccess.Read))
        if (reader != null)
        {
          var type = GetSettingsType(settingsType);
          XmlSerializer serializer = new XmlSerializer(type);
          settings = serializer.Deserialize(reader);
          Convert.ChangeType(settings, type);
          reader.Close();
        }

        // Yields null if the deserialized object does not implement ISettings.
        return (settings as ISettings);
      }
      // Check if exist default file
      targetFileFullPath = GetSettingsTemplateFilePath(settingsType, codeType, templateName, true);
      if (File.Exists(targetFileFullPath))
      {
        object settings = null;
        using (Stream reader = new FileStream(targetFileFullPath, FileMode.Open, FileAccess.Read))
        if (reader != null)
        {
          var type = GetSettingsType(settingsType);
          XmlSerializer serializer = new XmlSerializer(type);
          settings = serializer.Deserialize(reader);
          Convert.ChangeType(settings, type);
          reader.Close();
        }
        return (settings as ISettings);
      }
      return null;
    }

    /// <summary>
    /// Get settings templates for specific settings type
    /// </summary>
    /// <param name="settingsType">Settings type</param>
    /// <returns>List of settings template</returns>
    public IList<SettingsTemplate> GetSettingsTemplates(SettingsType settingsType, CodeType codeType)
    {
      try
      {
        // Every file in the folder is listed, whatever its extension.
        List<string> templateNames = Directory.GetFiles(GetTemplateDirectoryPath(settingsType, codeType), "*")
                                              .Select(Path.GetFileName).ToList();

        IList<SettingsTemplate> settingItems = new List<SettingsTemplate>();
        foreach (var templateName in templateNames)
        {
          settingItems.Add(new SettingsTemplate
          {
            Name = Path.GetFileNameWithoutExtension(templateName),
            IsFactoryTemplate = Path.GetFileNameWithoutExtension(templateName).Contains(factoryStr),
            IsDefault = Path.GetExtension(templateName).Contains(defaultStr),
          });
        }
        return settingItems;
      }
      catch (Exception)
      {

        // Any failure, such as a missing template folder, returns null instead of an empty list;
        // InitializeAppSettings treats null like no templates.
        return null;
      }

    }

    /// <summary>
    /// Reset cache
    /// </summary>
    public void ResetCache()
    {
      // After this, GetSettings reads from disk again until SaveSettings stores new entries.
      this.SettingsCache = new Dictionary<SettingsType, ISettings>();
    }

    /// <summary>
    /// Get source of config
    /// </summary>
    /// <returns>Source of config</returns>
    public object GetSource()
    {
      return tempDir;
    }

    public IList<ISettings> CreateDefaultSettings(SettingsType settingsType, CodeType codeType)
    {
      // Only Code, Cost and PreDesign have factory lists; any other type returns null.
      var settingsFactory = SettingsFactoryCreator.CreateDefaultSettingsFactory(codeType);
      switch (settingsType)
      {
        case SettingsType.Code:
          return settingsFactory.CreateDefaultCodeSettings();
        case SettingsType.Cost:
          return settingsFactory.CreateDefaultCostSettings();
        case SettingsType.PreDesign:
          return settingsFactory.CreateDefaultPDSettings();
        default:
          return null;
      }
    }

    public void SaveSettings(ISettings settings, bool overwrite)
    {
      if (settings != null)
      {
        // The path follows GetSettingsType(settings), so only Cost or PreDesign project files are
        // written.
        var path = GetSettingsFilePath(GetSettingsType(settings));
        // Writes when the file is missing or overwrite is true; otherwise nothing is written,
        // cached or announced.
        if (File.Exists(path) == false | overwrite)
        {
          var dir = Path.GetDirectoryName(path);
          if (!Directory.Exists(dir))
          {
            Directory.CreateDirectory(dir);
          }
          SerializeData(settings, path);

          var savedSettingType = settings.GetType();
          // Evicts any cached entry holding the same runtime type so re-saving a settings class
          // replaces its cache entry.
          var typeSetting = SettingsCache.FirstOrDefault(pair => pair.Value.GetType() == savedSettingType);
          if (typeSetting.Value != null)
          {
            SettingsCache.Remove(typeSetting.Key);
          };
          SettingsCache.Add(GetSettingsType(settings), settings);

          // Raised after the file write and cache update, so handlers calling GetSettings get the
          // saved object from the cache.
          RaiseSettingsChangeEvent(settings);
        }
      }
    }

    public ISettings GetSettings(SettingsType settingsType)
    {
      ISettings settings;

      // Return settings from cache if exists
      if (SettingsCache.TryGetValue(settingsType, out settings))
      {
        return settings;
      }

      string path = GetSettingsFilePath(settingsType);

      Stream reader = null;
      try
      {
        using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
          reader = fileStream;

          var type = GetSettingsType(settingsType);

          XmlSerializer serializer = new XmlSerializer(type);
          var untypedObject = serializer.Deserialize(reader);
          Convert.ChangeType(untypedObject, type);

          settings = untypedObject as ISettings;

          reader.Close();
        }
      }
      catch (FileNotFoundException e)
      {
        // Rethrown with the file path as the message; a missing directory surfaces as
        // DirectoryNotFoundException instead and is not caught here.
        throw new FileNotFoundException(path, e);
      }
      finally
      {
        if (reader != null)
        {
          reader.Close();
        }
      }

      return settings;
    }

    public void InitializeAppSettings(SettingsType settingsType, CodeType codeType, EUnitSystem unitSystem = EUnitSystem.Default)
    {
      var templates = GetSettingsTemplates(settingsType, codeType);

      // Seeding runs when listing failed, the folder is empty or no file carries the default
      // extension.
      if (templates == null || templates.Count == 0 || templates.Any(t => t.IsDefault) == false)
      {
        var defautSettings = CreateDefaultSettings(settingsType, codeType);

        foreach (var setting in defautSettings)
        {
          // With the Default unit system every factory setting is saved as a default template;
          // otherwise only settings whose UnitSystem equals the requested one are.
          bool saveWithProperName = unitSystem == EUnitSystem.Default || setting.UnitSystem == unitSystem;
          SaveSettingsTemplate(setting, codeType, saveWithProperName);

        }
        // Only Cost and PreDesign seed a project file here, and overwrite false keeps an existing
        // one; if no PreDesign setting matches the unit system, null is passed and SaveSettings
        // does nothing.
        switch (settingsType)
        {
          case SettingsType.Cost:
            SaveSettings(defautSettings.FirstOrDefault(), false);
            break;
          case SettingsType.PreDesign:
            SaveSettings(defautSettings.FirstOrDefault(s => ((IPDSettings)s).UnitSystem == unitSystem), false);
            break;
        }
      }
      else
      {
        var currentSettingsFromProject = GetSettingsFromCurrentProject(settingsType);
        if (currentSettingsFromProject == null)
        {
          // A default template is known to exist in this branch, so FirstOrDefault finds one; its
          // Name lacks the extension and GetSettingsFromTemplate falls back to the default
          // extension to find it.
          var defaultTemplateName = templates.FirstOrDefault(t => t.IsDefault).Name;
          currentSettingsFromProject = GetSettingsFromTemplate(settingsType, codeType, defaultTemplateName);
        }
        // overwrite false leaves an existing project settings file untouched.
        SaveSettings(currentSettingsFromProject, false);
      }
    }

    public void SaveSettingsTemplate(ISettings settings, CodeType codeType, bool isDefault = false)
    {
      if (settings != null)
      {
        // For a non-default unit system U the name becomes "Factory settings template <code name>
        // - U"; for Default the name ends in the trailing space left after the code name.
        string unitSystemPart = settings.UnitSystem == EUnitSystem.Default ? string.Empty : "- " + settings.UnitSystem.ToString();
        // Passing no file name forces the factory name, so this method only writes factory
        // templates, one per unit system.
        string resultPath = GetSettingsTemplateFilePath(GetSettingsType(settings), codeType, null, isDefault, unitSystemPart);
        string folder = Path.GetDirectoryName(resultPath);
        if (!Directory.Exists(folder))
        {
          Directory.CreateDirectory(folder);
        }

        SerializeData(settings, resultPath);
      }
    }



    #endregion Public Methods

    #region Private Methods

    private void SerializeData(object data, string filePath)
    {
      {
        // The runtime type drives the XML schema, and FileMode.Create truncates any existing file.
        var xmlSerializer = new XmlSerializer(data.GetType());
        var stream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
        TextWriter textWriter = new StreamWriter(stream);
        xmlSerializer.Serialize(textWriter, data);
        textWriter.Close();
        stream.Close();
      }
    }

    private ISettings GetSettingsFromCurrentProject(SettingsType settingsType)
    {
      // Check if exist file in project directory
      string targetFileFullPath = $"{projDir}\\{applicationSettingsStr}\\{settingsType}{settingsStr}{settingsExtension}";

      if (File.Exists(targetFileFullPath))
      {
        object settings = null;
        using (Stream reader = new FileStream(targetFileFullPath, FileMode.Open, FileAccess.Read))
        if (reader != null)
        {
          var type = GetSettingsType(settingsType);
          XmlSerializer serializer = new XmlSerializer(type);
          settings = serializer.Deserialize(reader);
          Convert.ChangeType(settings, type);
          reader.Close();
        }

        return (settings as ISettings);
      }

      return null;
    }

    private string GetSettingsTemplateFilePath(SettingsType settingsType, CodeType codeType, string fileName = null, bool isDefault = false, string appendix = "")
    {

      var path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

      // The appendix is used only when no file name is given; a given name is used as is.
      var specialFileName = string.IsNullOrEmpty(fileName) ? factorySettingsTemplateStr + " " + SettingsFactoryCreator.CreateDefaultSettingsFactory(codeType).GetCodeName() + " " + appendix : fileName;
      var ext = isDefault ? defaultTemplateExtension : templateExtension;
      return $"{path}\\SYNELIN\\{tempDir}\\{settingsType}\\{codeType}\\{specialFileName}{ext}";
    }

    private string GetSettingsFilePath(SettingsType settingsType)
    {
      // Example: PreDesign maps to
      // <projDir>\<CCM_ProjectSettingsDir>\PreDesignSettings.ideasettings, the constant coming
      // from the static SyneLin.Constants import.
      var resultFile = $"{settingsType}{settingsStr}";
      return projDir + "\\" + CCM_ProjectSettingsDir + "\\" + resultFile + settingsExtension;
    }

    private string GetTemplateDirectoryPath(SettingsType settingsType, CodeType codeType)
    {

      var path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

      // Same folder the template file paths use, so listing, deleting and defaulting see what the
      // save methods write.
      return $"{path}\\SYNELIN\\{tempDir}\\{settingsType.ToString()}\\{codeType.ToString()}";
    }

    private string GetNewTemplateFilePath(SettingsType settingsType, CodeType codeType, string templateName)
    {
      var path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

      // Same result as GetSettingsTemplateFilePath given a name and isDefault false.
      return $"{path}\\SYNELIN\\{tempDir}\\{settingsType.ToString()}\\{codeType.ToString()}\\{templateName}{templateExtension}";
    }

    private Type GetSettingsType(SettingsType settingsType)
    {
      // Only Cost and PreDesign map to a concrete class; Code and any other value return null.
      switch (settingsType)
      {
        case SettingsType.Cost:
          return typeof(CostSettings);
        case SettingsType.PreDesign:
          return typeof(PDSettings);
        default:
          return null;
      }
    }

    private SettingsType GetSettingsType(ISettings settings)
    {
      // Every branch except the IPDSettings one yields Cost.
      if (settings is IAppSettingsService)
      {
        return SettingsType.Cost;
      }
      else if (settings is IPDSettings)
      {
        return SettingsType.PreDesign;
      }
      else
      {
        return SettingsType.Cost;
      }
    }

    private void RaiseSettingsChangeEvent(ISettings settings)
    {
      // Handlers run synchronously on the caller's thread, before SaveSettings returns.
      if (SettingsChangeEvent != null)
      {
        SettingsChangeEvent?.Invoke(this, new SettingsChangeEventArgs(settings));
      }
    }

#endregion Private Methods
  }
}
