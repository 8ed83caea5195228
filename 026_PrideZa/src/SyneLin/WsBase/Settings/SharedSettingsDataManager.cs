/*
 * Serializes steel and concrete palette settings to XML text and reads them back from the shared
 * settings directory. Each save method builds the XML in memory through a StringWriter over a
 * StringBuilder, then passes the directory, a name string and the text to
 * ImageManager.ToggleVector, followed by DialogHelper.ToggleVector on the same directory. Each
 * load or default method asks HelperFunctions for a path under
 * SharedSettingsProvider.SettingsDirectoryPath, returns null when it gets none, and otherwise
 * deserializes through a reader pair that the using declarations dispose. The two aliases at the
 * top decide which PaletteSettingData type each serializer is built for.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;
using ConModeler.ConnectionPlugIn;
using SyneLin.DRDesignPresenter;
using ConcretePaletteSettingData = SyneLin.DRDesignPresenter.PaletteSettingData;
using SteelPaletteSettingData = ConModeler.ConnectionPlugIn.PaletteSettingData;

namespace SyneLin.WsBase.Settings;

public static class SharedSettingsDataManager
{
    public static void SaveSteelPalette(SteelPaletteSettingData data)
    {
        // The serializer type must match the one LoadSteelPalette and DefaultSteelPalette use,
        // since XmlSerializer writes and expects the root element named after that type.
        var serializer = new XmlSerializer(typeof(SteelPaletteSettingData));
        var strBuilder = new StringBuilder();
        var strWriter = new StringWriter(strBuilder);

        // If Serialize throws, nothing is handed to the save call below.
        serializer.Serialize(strWriter, data);

        //save to file
        ValroTra.ImageManager.ToggleVector(SharedSettingsProvider.SettingsDirectoryPath, ValroTra.FileAttribute.ToggleVector(1355), strBuilder.ToString());
        ValroTra.DialogHelper.ToggleVector(SharedSettingsProvider.SettingsDirectoryPath);
        //close io things
        strWriter.Close();
    }

    public static SteelPaletteSettingData LoadSteelPalette()
    {
        var palFilePath = HelperFunctions.GetPaletteAppSettingsPath(SharedSettingsProvider.SettingsDirectoryPath);
        // A null path means there is no saved steel palette, and callers get null instead of an
        // exception.
        if (palFilePath == null) return null;

        var serializer = new XmlSerializer(typeof(SteelPaletteSettingData));
        using var fileReader = ValroTra.DirectoryOptions.ToggleVector(palFilePath);
        using var xmlReader = ValroTra.WindowScope.ToggleVector(fileReader);
        // XML that does not match the steel type makes Deserialize throw
        // InvalidOperationException; the using declarations dispose both readers on return or
        // throw.
        return serializer.Deserialize(xmlReader) as SteelPaletteSettingData;
    }

    /// <summary>
    /// Same steps as LoadSteelPalette, but reads the default-settings path, so callers can fall
    /// back to it.
    /// </summary>
    public static SteelPaletteSettingData DefaultSteelPalette()
    {
        var defPalPath = HelperFunctions.GetPaletteAppDefSettingsPath(SharedSettingsProvider.SettingsDirectoryPath);
        if (defPalPath == null)
            return null;

        var serializer = new XmlSerializer(typeof(SteelPaletteSettingData));
        using var fileReader = ValroTra.DirectoryOptions.ToggleVector(defPalPath);
        using var xmlReader = ValroTra.WindowScope.ToggleVector(fileReader);
        return serializer.Deserialize(xmlReader) as SteelPaletteSettingData;
    }

    /// <summary>
    /// Mirrors SaveSteelPalette for the concrete type, passing a different argument to
    /// FileAttribute.ToggleVector.
    /// </summary>
    public static void SaveConcretePalette(ConcretePaletteSettingData data)
    {
        var serializer = new XmlSerializer(typeof(ConcretePaletteSettingData));
        var strBuilder = new StringBuilder();
        var strWriter = new StringWriter(strBuilder);

        serializer.Serialize(strWriter, data);

        //save to file
        ValroTra.ImageManager.ToggleVector(SharedSettingsProvider.SettingsDirectoryPath, ValroTra.FileAttribute.ToggleVector(1396), strBuilder.ToString());
        ValroTra.DialogHelper.ToggleVector(SharedSettingsProvider.SettingsDirectoryPath);

        //close io things
        strWriter.Close();
    }

    /// <summary>
    /// Concrete counterpart of LoadSteelPalette; null when HelperFunctions returns no path.
    /// </summary>
    public static ConcretePaletteSettingData LoadConcretePalette()
    {
        var palFilePath = HelperFunctions.GetConcreteAppSettingsPath(SharedSettingsProvider.SettingsDirectoryPath);
        if (palFilePath == null) return null;

        var serializer = new XmlSerializer(typeof(ConcretePaletteSettingData));
        using var fileReader = ValroTra.DirectoryOptions.ToggleVector(palFilePath);
        using var xmlReader = ValroTra.WindowScope.ToggleVector(fileReader);
        return serializer.Deserialize(xmlReader) as ConcretePaletteSettingData;
    }

    public static ConcretePaletteSettingData DefaultConcretePalette()
    {
        // The helper is called by its name as it stands, GetConecreteAppDefSettingsPath.
        var defPalPath = HelperFunctions.GetConecreteAppDefSettingsPath(SharedSettingsProvider.SettingsDirectoryPath);
        if (defPalPath == null)
            return null;

        var serializer = new XmlSerializer(typeof(ConcretePaletteSettingData));
        using var fileReader = ValroTra.DirectoryOptions.ToggleVector(defPalPath);
        using var xmlReader = ValroTra.WindowScope.ToggleVector(fileReader);
        return serializer.Deserialize(xmlReader) as ConcretePaletteSettingData;
    }
}
