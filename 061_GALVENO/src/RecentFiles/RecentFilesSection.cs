/*
 * Configuration section that holds a count limit and exposes recent and pinned file collections,
 * raising PropertyChanged after a change so views can rebuild. AddRecentFile moves or inserts a
 * path at the front, trims the list to MaxRecentFileCount, saves the owning configuration and then
 * notifies listeners. The property descriptors are created once, statically, and returned through
 * the Properties override.
 */
using System.ComponentModel;
using System.Configuration;

namespace RecentFiles
{
	public class RecentFilesSection : ConfigurationSection, INotifyPropertyChanged, IRecentFiles
	{

		public event PropertyChangedEventHandler PropertyChanged;

		static RecentFilesSection()
		{
			// MaxRecentFileCount defaults to 10 when the attribute is absent.
			RecentFilesSection.maxRecentFileCount = new ConfigurationProperty("MaxRecentFileCount", typeof(int), 10, ConfigurationPropertyOptions.IsRequired);
			RecentFilesSection.recentFiles = new ConfigurationProperty("", typeof(RecentFileElementCollection), null, ConfigurationPropertyOptions.IsDefaultCollection | ConfigurationPropertyOptions.IsRequired);
			RecentFilesSection.pinnedFiles = new ConfigurationProperty("", typeof(RecentFileElementCollection), null, ConfigurationPropertyOptions.IsDefaultCollection | ConfigurationPropertyOptions.IsRequired);
			RecentFilesSection.properties = new ConfigurationPropertyCollection();
			RecentFilesSection.properties.Add(RecentFilesSection.maxRecentFileCount);
			RecentFilesSection.properties.Add(RecentFilesSection.recentFiles);
			RecentFilesSection.properties.Add(RecentFilesSection.pinnedFiles);
		}


		private static ConfigurationProperty maxRecentFileCount;

		private static ConfigurationProperty recentFiles;

		private static ConfigurationProperty pinnedFiles;

		private static ConfigurationPropertyCollection properties;

		public int MaxRecentFileCount
		{
			get { return (int)base[RecentFilesSection.maxRecentFileCount]; }
			set { base[RecentFilesSection.maxRecentFileCount] = value; }
		}

		public System.Collections.IEnumerable RecentFiles
		{
			get { return (System.Collections.IEnumerable)base[RecentFilesSection.recentFiles]; }
		}

		public System.Collections.IEnumerable PinnedFiles
		{
			get { return (System.Collections.IEnumerable)base[RecentFilesSection.pinnedFiles]; }
		}

		public void AddRecentFile(string fileName)
		{
			var list = (RecentFileElementCollection)this.RecentFiles;
			// Maps the entries to their file names to find fileName's position, -1 if absent;
			// List.IndexOf compares strings ordinally and case-sensitively.
			var lindex = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.OfType<RecentFileElement>(this.RecentFiles), delegate(RecentFileElement rf)
			{
				return rf.FileName;
			})).IndexOf(fileName);
			// If the path is already first, nothing changes and there is neither a save nor a
			// notification.
			if (lindex == 0)
				return;

			// Removes the existing entry before reinserting it, so the path is moved, not
			// duplicated; for example, A,B,C with B gives B,A,C.
			if (lindex > 0)
				list.RemoveAt(lindex);

			list.InsertAt(0, new RecentFileElement() { FileName = fileName });

			// One insert adds one entry, so removing the item at index MaxRecentFileCount drops
			// the oldest; for example, limit 3 with A,B,C and a new D gives D,A,B.
			if (list.Count > MaxRecentFileCount)
				list.RemoveAt(MaxRecentFileCount);

			// Saves to the configuration the section belongs to before notifying, so listeners
			// reread saved state.
			CurrentConfiguration.Save();

			NotifyPropertyChanged();
		}

		protected override ConfigurationPropertyCollection Properties
		{
			get { return RecentFilesSection.properties; }
		}

		protected void NotifyPropertyChanged()
		{
			// Copies the handler to a local, so an unsubscribe between the check and the call
			// cannot null it.
			var handler = PropertyChanged;
			if (handler != null)
			{
				// An empty property name is passed, so listeners must reread everything.
				handler(this, new PropertyChangedEventArgs(string.Empty));
			}
		}		
	}
}
