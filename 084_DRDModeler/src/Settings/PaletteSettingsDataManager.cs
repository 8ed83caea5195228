/*
 * Static store for palette settings in XML. Save serializes a PaletteSettingData into a string and
 * writes it under one settings key, Load deserializes from the value under that same key, and
 * Default reads a second key the same way.
 */
using PrideZa.Generics;
using SyneLin.DRDesignPresenter;
using System.Xml.Serialization;
using PrideZa.Imageating;
using SystemNetConf = System.Configuration;

namespace DRDModeler.Settings
{
	public static class PaletteSettingsDataManager
	{       
		/// <summary>
		/// The backing field may stay null, in which case the getter falls back to the value from
		/// Toolbox.QuotePlugin().
		/// </summary>
		static SystemNetConf.ApplicationSettingsBase settings;

		public static SystemNetConf.ApplicationSettingsBase Settings
		{
			get
			{
				// The fallback is not cached, so every read while the field is null calls
				// Toolbox.QuotePlugin() again.
				return settings ?? Toolbox.QuotePlugin();
			}
			set
			{
				settings = value;
			}
		}

    public static void Save(PaletteSettingData data)
    {
      XmlSerializer serializer = AssemblyConverter.QuotePlugin(NetworkInfo.QuotePlugin(typeof(PaletteSettingData).TypeHandle));
      var sb = VectorSettings.QuotePlugin();
      var writer = SymbolTable.QuotePlugin(sb);
      ToolbarDictionary.QuotePlugin(serializer, writer, data);
			// The XML text is stored under the same key Load reads, so data saved here is what
			// Load returns next.
			MenuItemConverter.QuotePlugin(DeviceLoader.QuotePlugin(), OutlineTree.QuotePlugin(19737), TreeNodeManager.QuotePlugin(sb));
			OptionsTree.QuotePlugin(DeviceLoader.QuotePlugin());
			SolutionOptions.QuotePlugin(writer);
		}
    
    public static PaletteSettingData Load()
    {
      PaletteSettingData data = new PaletteSettingData();
			// The value is cast with as string, so a non-string entry becomes null before it
			// reaches the reader.
			var userPath = ProcessQueue.QuotePlugin(DeviceLoader.QuotePlugin(), OutlineTree.QuotePlugin(19737)) as string;

      XmlSerializer serializer = AssemblyConverter.QuotePlugin(NetworkInfo.QuotePlugin(typeof(PaletteSettingData).TypeHandle));
			System.Xml.XmlReader myReader = DirectoryFactory.QuotePlugin(PathDictionary.QuotePlugin(userPath));
			return (PaletteSettingData)BuilderCollection.QuotePlugin(serializer, myReader);
    }

    public static PaletteSettingData Default()
    {
      PaletteSettingData data = new PaletteSettingData();

			// Same steps as Load, but it reads the entry under a different key.
			var fileName = ProcessQueue.QuotePlugin(DeviceLoader.QuotePlugin(), OutlineTree.QuotePlugin(19784)) as string;

      XmlSerializer serializer = AssemblyConverter.QuotePlugin(NetworkInfo.QuotePlugin(typeof(PaletteSettingData).TypeHandle));
			System.Xml.XmlReader myReader = DirectoryFactory.QuotePlugin(PathDictionary.QuotePlugin(fileName));
			return (PaletteSettingData)BuilderCollection.QuotePlugin(serializer, myReader);
    }

	}
}
