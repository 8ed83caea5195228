/*
 * Read surface of a recent-file store: a count limit plus untyped sequences of recent and pinned
 * files.
 */
using System.Collections;

namespace RecentFiles
{
	public interface IRecentFiles
	{
		int MaxRecentFileCount { get; set; }

		IEnumerable RecentFiles { get; }

		IEnumerable PinnedFiles { get; }
	}
}
