using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Common
{
	/// <summary>
	/// The user's recent project files of all the suite's programs, newest first, kept in the shared
	/// settings storage (<see cref="SettingsStorage"/>, key "RecentFiles").
	/// </summary>
	public class RecentFilesManager
	{
		private const string StorageKey = "RecentFiles";
		private static readonly Lazy<RecentFilesManager> instance = new Lazy<RecentFilesManager>(() => new RecentFilesManager());
		private readonly object sync = new object();

		public static RecentFilesManager Instance => instance.Value;

		/// <summary>
		/// Raised when a file is added or removed.
		/// </summary>
		public event EventHandler RecentFilesChanged;

		/// <summary>
		/// The same event as <see cref="RecentFilesChanged"/>.
		/// </summary>
		public event EventHandler OnRecentFilesChanged
		{
			add => RecentFilesChanged += value;
			remove => RecentFilesChanged -= value;
		}

		/// <summary>
		/// How many files are kept; older ones drop off the list.
		/// </summary>
		public int MaxRecentFileCount { get; set; } = 10;

		/// <summary>
		/// The recent files, newest first (<see cref="GetRecentFiles"/>).
		/// </summary>
		public IEnumerable<RecentFileRecord> MyRecentFiles => GetRecentFiles();

		public IEnumerable<RecentFileRecord> GetRecentFiles()
		{
			lock (sync)
			{
				return Read();
			}
		}

		/// <summary>
		/// Puts the file at the top of the list (once) as a file of the program <paramref name="type"/>.
		/// </summary>
		public void AddRecord(string fileName, string type)
		{
			lock (sync)
			{
				List<RecentFileRecord> files = Read();
				files.RemoveAll(f => string.Equals(f.FileName, fileName, StringComparison.OrdinalIgnoreCase));
				files.Insert(0, new RecentFileRecord { FileName = fileName, Type = type });
				SettingsStorage.WriteData(files.Take(MaxRecentFileCount).ToList(), StorageKey);
			}

			RecentFilesChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// The same as <see cref="AddRecord"/>.
		/// </summary>
		public void AddRecentFile(string fileName, string programType)
		{
			AddRecord(fileName, programType);
		}

		public void RemoveRecord(RecentFileRecord record)
		{
			lock (sync)
			{
				List<RecentFileRecord> files = Read();
				files.RemoveAll(f => string.Equals(f.FileName, record.FileName, StringComparison.OrdinalIgnoreCase));
				SettingsStorage.WriteData(files, StorageKey);
			}

			RecentFilesChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// The same as <see cref="RemoveRecord"/>.
		/// </summary>
		public void RemoveRecentFile(RecentFileRecord record)
		{
			RemoveRecord(record);
		}

		private static List<RecentFileRecord> Read()
		{
			return SettingsStorage.ReadData<List<RecentFileRecord>>(StorageKey) ?? new List<RecentFileRecord>();
		}
	}
}
