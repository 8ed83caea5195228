using System;

namespace CI.Common
{
	/// <summary>
	/// The user's autosave setting, kept in the application's user settings: whether the open
	/// project is backed up, every how many minutes, and the backup file's extension.
	/// </summary>
	[Serializable]
	public class AutoSaveSetting
	{
		public bool IsEnabled { get; set; } = true;

		/// <summary>
		/// Minutes between two backups.
		/// </summary>
		public int Interval { get; set; } = 10;

		public string BackupExtension { get; set; } = "bak";
	}
}
