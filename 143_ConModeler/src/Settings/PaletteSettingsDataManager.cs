/*
 * Stores palette settings as an XML string in an application settings store. Save serializes the
 * data under the SteelPaletteSettings key and persists the store. Load reads that key back, and
 * Default reads the separate SteelPaletteSettingsDefault key. All three go through the Settings
 * property, which uses SharedAppSettings.Default unless another store has been assigned.
 */
using SyneLin.WsBase.Properties;
using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace ConModeler.Settings
{
  public static class PaletteSettingsDataManager
  {
    private static ApplicationSettingsBase settings;
    public static ApplicationSettingsBase Settings
    {
      get
      {
        // Assigning null puts the property back on SharedAppSettings.Default.
        return settings != null ? settings : SharedAppSettings.Default;
      }
      set
      {
        settings = value;
      }
    }

    public static void Save(ConnectionPlugIn.PaletteSettingData data)
    {
      XmlSerializer mySerializer =
         new XmlSerializer(typeof(ConnectionPlugIn.PaletteSettingData));
      StringBuilder sb = new StringBuilder();
      StringWriter sw = new StringWriter(sb);

      mySerializer.Serialize(sw, data);

      // The value is written to the store's property first, and only the Save call that follows
      // writes it to persistent storage.
      Settings["SteelPaletteSettings"] = sb.ToString();
      Settings.Save();
      sw.Close();
    }

    public static ConnectionPlugIn.PaletteSettingData Load()
    {
      ConnectionPlugIn.PaletteSettingData data = new ConnectionPlugIn.PaletteSettingData();
      // Any failure here gives a default-constructed PaletteSettingData. That covers a missing
      // value, where StringReader throws on null, malformed XML, and a type mismatch.
      try
      {
        var test = Settings["SteelPaletteSettings"] as string;
        XmlSerializer mySerializer = new XmlSerializer(typeof(ConnectionPlugIn.PaletteSettingData));
        System.Xml.XmlReader reader = new System.Xml.XmlTextReader(new StringReader(test));
        data = (ConnectionPlugIn.PaletteSettingData)mySerializer.Deserialize(reader);

      }
      catch (Exception)
      {
        data = new ConnectionPlugIn.PaletteSettingData();
      }
      return data;
    }

    /// <summary>
    /// Unlike Load, there is no try block, so a missing default value or bad XML throws to the
    /// caller.
    /// </summary>
    public static ConnectionPlugIn.PaletteSettingData Default()
    {
      ConnectionPlugIn.PaletteSettingData data = new ConnectionPlugIn.PaletteSettingData();
      var test = Settings["SteelPaletteSettingsDefault"] as string;
      XmlSerializer mySerializer = new XmlSerializer(typeof(ConnectionPlugIn.PaletteSettingData));
      System.Xml.XmlReader reader = new System.Xml.XmlTextReader(new StringReader(test));
      data = (ConnectionPlugIn.PaletteSettingData)mySerializer.Deserialize(reader);
      return data;
    }

  }
}
