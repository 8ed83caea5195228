/*
 * Keeps a most-recent-first list of file paths in values named 00, 01, ... under a subkey of
 * HKEY_CURRENT_USER. InsertFile removes earlier copies of the path, shifts the other values down
 * one slot and writes the new path at 00. RecentFiles first drops entries whose files no longer
 * exist, then reads slots from 00 up to the first gap. Removing a slot shifts the later values up,
 * so the list stays packed. Each method opens and closes its own key handle.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;
using System.Windows;
using Microsoft.Win32;

namespace GALVENO.MainApplicationProject.RecentFileList
{
	public class RecentFilesRegister
	{
		public string RegistryKey { get; set; }

		public RecentFilesRegister(string companyName, string productName)
		{
			// For example, company A and product B give the key Software\A\B\RecentFileList.
			this.RegistryKey = "Software\\" + companyName + "\\" + productName + "\\RecentFileList";
		}

		public RecentFilesRegister(string key)
		{
			this.RegistryKey = key;
		}

		private string Key(int i)
		{
			// Gives two-digit value names: 0 becomes "00" and 12 becomes "12"; values of 100 or
			// more get three digits.
			return i.ToString("00");
		}

		public List<string> RecentFiles(int max)
		{
			// The subkey is created if it is absent, so the reads below always have a key to use.
			RegistryKey recent = Registry.CurrentUser.OpenSubKey(this.RegistryKey);
			if (recent == null)
			{
				recent = Registry.CurrentUser.CreateSubKey(this.RegistryKey);
			}

			List<string> lst = new List<string>(max);

			// Runs from max down to 0, one slot beyond the read range. Removing a stale entry
			// shifts only higher slots, which have already been checked.
			for (int i = max; i >= 0; i--)
			{
				string filepath = (string)recent.GetValue(Key(i));
				if (!string.IsNullOrEmpty(filepath))
				{
					if (!File.Exists(filepath))
					{
						RemoveFile(i, max);
					}
				}
			}

			// Stops at the first empty slot; removals shift values up, so the entries before that
			// slot are contiguous.
			for (int i = 0; i < max; i++)
			{
				string filepath = (string)recent.GetValue(Key(i));
				if (string.IsNullOrEmpty(filepath))
				{
					break;
				}

				lst.Add(filepath);
			}

			recent.Close();
			return lst;
		}

		/// <summary>
		/// Insert file to register - on the first position
		/// </summary>
		/// <param name="filepath">Absolute file path</param>
		/// <param name="max">max files in register</param>
		public void InsertFile(string filepath, int max)
		{
			// This first handle only makes sure the subkey exists; the key is reopened writable
			// below for the shift.
			RegistryKey recent = Registry.CurrentUser.OpenSubKey(this.RegistryKey);
			if (recent == null)
			{
				recent = Registry.CurrentUser.CreateSubKey(this.RegistryKey);
			}
			recent.Close();

			recent = Registry.CurrentUser.OpenSubKey(this.RegistryKey, true);
			// Removes earlier copies of the path first, so the file appears only once after
			// insertion.
			RemoveFile(filepath, max);

			// Starts at max-2, so the value in the last slot is overwritten rather than moved.
			// With max 5, slot 03 moves to 04 and the old 04 is lost.
			for (int i = max - 2; i >= 0; i--)
			{
				string name = Key(i);
				string newname = Key(i + 1);

				object o = recent.GetValue(name);
				if (o != null)
				{
					recent.SetValue(newname, o);
				}
			}

			recent.SetValue(Key(0), filepath);
			recent.Close();
		}

		/// <summary>
		/// Remove files from register
		/// </summary>
		/// <param name="filepath">Absolute file path</param>
		/// <param name="max">max files in register</param>
		public void RemoveFile(string filepath, int max)
		{
			RegistryKey recent = Registry.CurrentUser.OpenSubKey(this.RegistryKey);
			if (recent == null)
			{
				return;
			}

			int i = 0;
			while (i < max)
			{
				string reg = (string)recent.GetValue(Key(i));
				if (reg != null && reg.Equals(filepath, System.StringComparison.OrdinalIgnoreCase))
				{
					RemoveFile(i, max);
					// No increment here, because the next entry has just shifted into slot i and
					// must be checked too.
					continue;
				}

				i++;
			}
			recent.Close();
		}

		private void RemoveFile(int index, int max)
		{
			RegistryKey recent = Registry.CurrentUser.OpenSubKey(this.RegistryKey, true);
			if (recent == null)
			{
				return;
			}

			// Passing false means a value that is already missing does not throw.
			recent.DeleteValue(Key(index), false);

			// Moves each later value up one slot and deletes its old name, stopping at the first
			// gap. For example, removing 01 from 00..03 leaves 00..02.
			for (int i = index; i < max - 1; i++)
			{
				string name = Key(i);
				string newname = Key(i + 1);

				object o = recent.GetValue(newname);
				if (o == null)
				{
					break;
				}

				recent.SetValue(name, o);
				recent.DeleteValue(newname);
			}

			recent.Close();
		}
	}
}
