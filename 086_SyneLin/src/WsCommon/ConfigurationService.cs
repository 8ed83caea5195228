using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SyneLin.WsCommon
{
	/// <summary>
	/// The program's configuration in its product folder (AppSettings.xml): named values such as
	/// the default country that the first-run setup chooses. A first start finds no such file.
	/// </summary>
	public static class ConfigurationService
	{
		private const string FileName = "AppSettings.xml";

		private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static bool AppSettingsExists(string productDirectory)
		{
			return File.Exists(Path.Combine(productDirectory, FileName));
		}

		/// <summary>Reads the values saved in the product folder; with no file, none are kept.</summary>
		public static void Load(string productDirectory)
		{
			values.Clear();
			string path = Path.Combine(productDirectory, FileName);
			if (File.Exists(path))
			{
				foreach (XElement item in XDocument.Load(path).Root.Elements("Value"))
				{
					values[(string)item.Attribute("Name")] = item.Value;
				}
			}
		}

		/// <summary>Writes the values into the product folder; an existing file is kept unless overwrite is set.</summary>
		public static void Save(string productDirectory, bool overwrite)
		{
			string path = Path.Combine(productDirectory, FileName);
			if (!overwrite && File.Exists(path))
			{
				return;
			}

			Directory.CreateDirectory(productDirectory);
			new XDocument(new XElement("AppSettings", values.Select(v => new XElement("Value", new XAttribute("Name", v.Key), v.Value)))).Save(path);
		}

		public static string GetValue(string name)
		{
			return values.TryGetValue(name, out string value) ? value : null;
		}

		public static void SetValue(string name, string value)
		{
			values[name] = value;
		}
	}
}
