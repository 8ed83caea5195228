using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using SyneLin.WsBase;

namespace PrideZa.Protection
{
	/// <summary>
	/// Per-user shared state, kept as a BinaryFormatter-serialized int[] in a 20 KB named memory
	/// map. Slot 0 holds the next licence check in seconds since 2000-01-01, and every later slot
	/// holds the process ID of a running copy. Every method reads or writes the map only while
	/// holding the per-user named mutex.
	/// </summary>
	internal static class IdeaVerifyRunning
	{
		private static MemoryMappedFile memoryMappedFile;
		private const string IdeaVerifyRunningName = "IdeaVerifyRunning";

		private const string IdeaVerifyRunningMutexName = "IdeaVerifyRunningMutex";

		private const string IdeaLicDialogEvent = "IDEA_LIC_DIALOG_EVENT";

		private const string IdeaLicenceChangedMsg = "IdeaLicenceChanged";

		/// <summary>
		/// The current user's SID string. Appending it to every kernel object name gives each
		/// Windows user a separate map, mutex, event and message name.
		/// </summary>
		internal static string CurrentUser()
		{
			return WindowsIdentity.GetCurrent().User.Value;
		}

		internal static string GetIdeaVerifyRunningName()
		{
			return "IdeaVerifyRunning" + CurrentUser();
		}

		internal static string GetIdeaVerifyRunningMutexName()
		{
			return "IdeaVerifyRunningMutex" + CurrentUser();
		}

		internal static string GetIdeaLicDialogEventName()
		{
			return "IDEA_LIC_DIALOG_EVENT" + CurrentUser();
		}

		internal static string GetIdeaLicenceChangedMsg()
		{
			return "IdeaLicenceChanged" + CurrentUser();
		}

		/// <summary>
		/// Adds this process to the shared list and hooks Application.Exit to take it out again.
		/// This needs a running WPF Application, and each call adds another handler, so call it
		/// once per process.
		/// </summary>
		internal static void WriteAppToList()
		{
			bool createdNew = false;
			Mutex mutex = new Mutex(false, IdeaVerifyRunning.GetIdeaVerifyRunningMutexName(), out createdNew);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				// The map is kept in a static field for the life of the process, so the named map
				// stays open while this process runs.
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(IdeaVerifyRunning.GetIdeaVerifyRunningName(), 20480L);
			}
			MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			object obj = null;
			// An all-zero view is a freshly created map. Content that fails to parse counts as an
			// empty list.
			if (!IdeaVerifyRunning.IsEmptyStream(memoryMappedViewStream))
			{
				try
				{
					obj = IdeaVerifyRunning.ReadIntArray(memoryMappedViewStream);
				}
				catch
				{
				}
			}
			int[] array;
			if (obj == null)
			{
				array = Array.Empty<int>();
			}
			else
			{
				array = (int[])obj;
			}
			List<int> list = new List<int>(array);
			if (list.Count == 0)
			{
				// Reserves slot 0 for the check time, so the first process ID never lands there. A
				// 0 there reads back as 2000-01-01.
				list.Add(0);
			}
			list.Add(Process.GetCurrentProcess().Id);
			array = list.ToArray();
			memoryMappedViewStream.Seek(0L, SeekOrigin.Begin);
			// Clears the old bytes before writing, so a shorter array leaves nothing stale after
			// it.
			memoryMappedViewStream.Write(new byte[20480], 0, (int)(memoryMappedViewStream.Length - 1L));
			memoryMappedViewStream.Seek(0L, SeekOrigin.Begin);
			binaryFormatter.Serialize(memoryMappedViewStream, array);
			memoryMappedViewStream.Flush();
			memoryMappedViewStream.Dispose();
			mutex.ReleaseMutex();
			Application.Current.Exit += delegate(object sender, ExitEventArgs args)
			{
				IdeaVerifyRunning.RemoveAppFromList();
			};
		}

		/// <summary>
		/// Removes one occurrence of this process ID. When the map holds no readable array, nothing
		/// is written.
		/// </summary>
		internal static void RemoveAppFromList()
		{
			bool createdNew = false;
			Mutex mutex = new Mutex(false, IdeaVerifyRunning.GetIdeaVerifyRunningMutexName(), out createdNew);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(IdeaVerifyRunning.GetIdeaVerifyRunningName(), 20480L);
			}
			MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			object obj = null;
			if (!IdeaVerifyRunning.IsEmptyStream(memoryMappedViewStream))
			{
				try
				{
					obj = IdeaVerifyRunning.ReadIntArray(memoryMappedViewStream);
				}
				catch
				{
				}
			}
			if (obj != null)
			{
				int[] array = (int[])obj;
				List<int> list = new List<int>(array);
				list.Remove(Process.GetCurrentProcess().Id);
				array = list.ToArray();
				memoryMappedViewStream.Seek(0L, SeekOrigin.Begin);
				memoryMappedViewStream.Write(new byte[20480], 0, (int)(memoryMappedViewStream.Length - 1L));
				memoryMappedViewStream.Seek(0L, SeekOrigin.Begin);
				binaryFormatter.Serialize(memoryMappedViewStream, array);
				memoryMappedViewStream.Flush();
			}
			memoryMappedViewStream.Dispose();
			mutex.ReleaseMutex();
		}

		/// <summary>
		/// Runs only when status passes ays() and fails ayo(). It returns true, after
		/// NavigateActivator and SaveFile, only when the registered copies number at most
		/// maxNumberOfApp. Both calls run while the mutex is held.
		/// </summary>
		internal static bool TryToSignOut(int maxNumberOfApp, ref Form status)
		{
			bool result = false;
			if (status != null && status.ays() && !status.ayo())
			{
				bool createdNew = false;
				Mutex mutex = new Mutex(false, IdeaVerifyRunning.GetIdeaVerifyRunningMutexName(), out createdNew);
				mutex.WaitOne();
				if (memoryMappedFile == null)
				{
					memoryMappedFile = MemoryMappedFile.CreateOrOpen(IdeaVerifyRunning.GetIdeaVerifyRunningName(), 20480L);
				}
				MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
				object obj = null;
				if (!IdeaVerifyRunning.IsEmptyStream(memoryMappedViewStream))
				{
					try
					{
						obj = IdeaVerifyRunning.ReadIntArray(memoryMappedViewStream);
					}
					catch
					{
					}
				}
				int[] array;
				if (obj == null)
				{
					array = Array.Empty<int>();
				}
				else
				{
					array = (int[])obj;
				}
				List<int> list = new List<int>(array);
				// Slot 0 is not a process, so it is left out of the count. For example, [t, 1234,
				// 5678] gives 2.
				int num = list.Count - 1;
				memoryMappedViewStream.Dispose();
				if (num <= maxNumberOfApp)
				{
					status.NavigateActivator();
					status.SaveFile();
					result = true;
				}
				mutex.ReleaseMutex();
			}
			return result;
		}

		/// <summary>
		/// Returns DateTime.Now when no time is stored. A stored 86400 gives 2000-01-02 00:00.
		/// </summary>
		internal static DateTime GetNextLicenceCheck()
		{
			DateTime result = DateTime.Now;
			bool createdNew = false;
			Mutex mutex = new Mutex(false, IdeaVerifyRunning.GetIdeaVerifyRunningMutexName(), out createdNew);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(IdeaVerifyRunning.GetIdeaVerifyRunningName(), 20480L);
			}
			MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
			int[] array;
			object obj = null;
			if (!IdeaVerifyRunning.IsEmptyStream(memoryMappedViewStream))
			{
				try
				{
					obj = IdeaVerifyRunning.ReadIntArray(memoryMappedViewStream);
				}
				catch
				{
				}
			}
			if (obj == null)
			{
				array = Array.Empty<int>();
			}
			else
			{
				array = (int[])obj;
			}
			List<int> list = new List<int>(array);
			if (list.Count > 0)
			{
				long num = list[0];
				// There are 10,000,000 ticks per second.
				num *= 10000000L;
				DateTime dateTime = new DateTime(2000, 1, 1);
				result = new DateTime(dateTime.Ticks + num);
			}
			memoryMappedViewStream.Dispose();
			mutex.ReleaseMutex();
			return result;
		}

		/// <summary>
		/// Stores whole seconds since 2000-01-01, with the fraction dropped. The value must fit an
		/// int, so dates run from about 1932 to early 2068. For example, 2000-01-01 00:01:30 stores
		/// 90.
		/// </summary>
		internal static void SetNextLicenceCheck(DateTime dt)
		{
			bool createdNew = false;
			Mutex mutex = new Mutex(false, IdeaVerifyRunning.GetIdeaVerifyRunningMutexName(), out createdNew);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(IdeaVerifyRunning.GetIdeaVerifyRunningName(), 20480L);
			}
			MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			int[] array;
			object obj = null;
			if (!IdeaVerifyRunning.IsEmptyStream(memoryMappedViewStream))
			{
				try
				{
					obj = IdeaVerifyRunning.ReadIntArray(memoryMappedViewStream);
				}
				catch
				{
				}
			}
			if (obj == null)
			{
				array = Array.Empty<int>();
			}
			else
			{
				array = (int[])obj;
			}
			DateTime dateTime = new DateTime(2000, 1, 1);
			long ticks = dt.Ticks - dateTime.Ticks;
			ticks /= 10000000L;
			List<int> list = new List<int>(array);
			if (list.Count > 0)
			{
				list[0] = (int)ticks;
			}
			else
			{
				// An empty list gets slot 0 only, with no process IDs.
				list.Add((int)ticks);
			}
			array = list.ToArray();
			memoryMappedViewStream.Seek(0L, SeekOrigin.Begin);
			memoryMappedViewStream.Write(new byte[20480], 0, (int)(memoryMappedViewStream.Length - 1L));
			memoryMappedViewStream.Seek(0L, SeekOrigin.Begin);
			binaryFormatter.Serialize(memoryMappedViewStream, array);
			memoryMappedViewStream.Flush();
			memoryMappedViewStream.Dispose();
			mutex.ReleaseMutex();
		}

		/// <summary>
		/// Reads the serialized int[] by hand, with no BinaryFormatter deserialization. It checks
		/// for a header record with version 1.0, a single-primitive-array record, and element type
		/// Int32. Any mismatch throws InvalidDataException, which the callers swallow.
		/// </summary>
		private static int[] ReadIntArray(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			if (reader.ReadByte() != 0)
			{
				throw new InvalidDataException();
			}
			reader.ReadInt32();
			reader.ReadInt32();
			if (reader.ReadInt32() != 1 || reader.ReadInt32() != 0 || reader.ReadByte() != 15)
			{
				throw new InvalidDataException();
			}
			reader.ReadInt32();
			int length = reader.ReadInt32();
			// The length is capped by the bytes left in the stream, so a corrupt count cannot
			// force a huge allocation.
			if (reader.ReadByte() != 8 || length < 0 || length > (stream.Length - stream.Position) / 4)
			{
				throw new InvalidDataException();
			}
			int[] array = new int[length];
			for (int i = 0; i < length; i++)
			{
				array[i] = reader.ReadInt32();
			}
			return array;
		}

		/// <summary>
		/// True when every byte from the current position to the end is zero. The position is
		/// restored in either case.
		/// </summary>
		private static bool IsEmptyStream(Stream stream)
		{
			long position = stream.Position;
			int num = stream.ReadByte();
			while (num != -1)
			{
				if (num != 0)
				{
					stream.Seek(position, SeekOrigin.Begin);
					return false;
				}
				num = stream.ReadByte();
			}
			stream.Seek(position, SeekOrigin.Begin);
			return true;
		}
	}
}
