/*
 * Configuration element with one required fileName attribute, exposed as FileName to meet the
 * IRecentFileElement interface. Its property descriptor is built once in the static constructor
 * and shared by every instance through the Properties override.
 */
using System.Configuration;

namespace RecentFiles
{
	public class RecentFileElement : ConfigurationElement, SyneLin.Common.IRecentFileElement
	{
		static RecentFileElement()
		{
			RecentFileElement.fileName = new ConfigurationProperty("fileName", typeof(string), null, ConfigurationPropertyOptions.IsRequired);
			RecentFileElement.properties = new ConfigurationPropertyCollection();
			RecentFileElement.properties.Add(RecentFileElement.fileName);
		}

		private static ConfigurationProperty fileName;

		private static ConfigurationPropertyCollection properties;

		public string FileName
		{
			// Reads through the base indexer, so the value comes from the loaded configuration or
			// from the last set.
			get { return (string)base[RecentFileElement.fileName]; }
			set { base[RecentFileElement.fileName] = value; }
		}

		protected override ConfigurationPropertyCollection Properties
		{
			get { return RecentFileElement.properties; }
		}
	}
}
