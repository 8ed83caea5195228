/*
 * Configuration collection of recentFile elements keyed by FileName; it gives RecentFilesSection
 * public insert, add and remove methods over the protected base operations.
 */
using System.Configuration;

namespace RecentFiles
{
	public class RecentFileElementCollection : ConfigurationElementCollection
	{
		public override ConfigurationElementCollectionType CollectionType
		{
			// BasicMap means entries appear directly as recentFile elements, with no add, remove
			// or clear directives.
			get { return ConfigurationElementCollectionType.BasicMap; }
		}

		protected override string ElementName
		{
			get { return "recentFile"; }
		}

		protected override ConfigurationPropertyCollection Properties
		{
			get { return new ConfigurationPropertyCollection(); }
		}
		
		public void InsertAt(int inx, RecentFileElement item)
		{
			// Puts the item at the given position; RecentFilesSection uses index 0 to put the
			// newest file first.
			this.BaseAdd(inx, item);
		}

		public void Add(RecentFileElement item)
		{
			this.BaseAdd(item);
		}

		public void Remove(RecentFileElement item)
		{
			this.BaseRemove(item);
		}

		public void RemoveAt(int index)
		{
			this.BaseRemoveAt(index);
		}

		protected override ConfigurationElement CreateNewElement()
		{
			return new RecentFileElement();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			// The base collection identifies and matches entries by this FileName key.
			return (element as RecentFileElement).FileName;
		}
	}
}
