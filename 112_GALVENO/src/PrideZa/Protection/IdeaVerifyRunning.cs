using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using GALVENO.PrestressUI;

namespace PrideZa.Protection
{
	/// <summary>
	/// Keeps, per Windows user, one shared int array: slot 0 holds the next licence check time and
	/// every later slot holds the ID of a running process.
	/// </summary>
	internal static class IdeaVerifyRunning
	{
		private const string IdeaVerifyRunningName = "IdeaVerifyRunning";

		private const string IdeaVerifyRunningMutexName = "IdeaVerifyRunningMutex";

		private const string IdeaLicDialogEvent = "IDEA_LIC_DIALOG_EVENT";

		private const string IdeaLicenceChangedMsg = "IdeaLicenceChanged";

		/// <summary>
		/// Opened once per process and then reused, so the named mapping stays alive as long as any
		/// copy of the application holds it.
		/// </summary>
		private static MemoryMappedFile memoryMappedFile;

		/// <summary>
		/// The user's SID is appended to every shared name, so each signed-in user gets a separate
		/// list, mutex and event.
		/// </summary>
		internal static string CurrentUser()
		{
			return WindowsIdentity.GetCurrent().User.Value;
		}

		internal static string GetIdeaVerifyRunningName()
		{
			return IdeaVerifyRunningName + CurrentUser();
		}

		internal static string GetIdeaVerifyRunningMutexName()
		{
			return IdeaVerifyRunningMutexName + CurrentUser();
		}

		internal static string GetIdeaLicDialogEventName()
		{
			return IdeaLicDialogEvent + CurrentUser();
		}

		internal static string GetIdeaLicenceChangedMsg()
		{
			return IdeaLicenceChangedMsg + CurrentUser();
		}

		/// <summary>
		/// Adds this process to the shared list and arranges for it to be removed when the WPF
		/// application exits.
		/// </summary>
		internal static void WriteAppToList()
		{
			bool createdNew = false;
			// Every reader and writer of the mapping takes this named mutex first, so no copy
			// reads while another is partway through rewriting it.
			Mutex mutex = new Mutex(initiallyOwned: false, GetIdeaVerifyRunningMutexName(), out createdNew);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				// 20480 bytes is the fixed capacity for the serialized array, and the zero fill
				// below uses the same size.
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480L);
			}
			MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter { Binder = new Int32ArrayBinder() };
			object obj = null;
			// A zeroed view means no copy has written yet, so the list starts empty instead of
			// failing to deserialize.
			if (!IsEmptyStream(memoryMappedViewStream))
			{
				try
				{
					obj = binaryFormatter.Deserialize(memoryMappedViewStream);
				}
				catch
				{
				}
			}
			int[] array = ((obj != null) ? ((int[])obj) : new int[0]);
			List<int> list = new List<int>(array);
			// An empty list still needs slot 0 for the check time, so a placeholder of 0 is added
			// before the first process ID.
			if (list.Count == 0)
			{
				list.Add(0);
			}
			list.Add(Process.GetCurrentProcess().Id);
			array = list.ToArray();
			memoryMappedViewStream.Seek(0L, SeekOrigin.Begin);
			// The old bytes are zeroed before writing, so a shorter array does not leave stale
			// bytes behind it.
			memoryMappedViewStream.Write(new byte[20480], 0, (int)memoryMappedViewStream.Length - 1);
			memoryMappedViewStream.Seek(0L, SeekOrigin.Begin);
			binaryFormatter.Serialize(memoryMappedViewStream, array);
			memoryMappedViewStream.Flush();
			memoryMappedViewStream.Dispose();
			mutex.ReleaseMutex();
			// A handler is added on each call, so calling this twice also removes this process
			// twice on exit.
			Application.Current.Exit += delegate
			{
				RemoveAppFromList();
			};
		}

		/// <summary>
		/// Removes this process's ID. If nothing could be read, the mapping is left untouched.
		/// </summary>
		internal static void RemoveAppFromList()
		{
			bool createdNew = false;
			Mutex mutex = new Mutex(initiallyOwned: false, GetIdeaVerifyRunningMutexName(), out createdNew);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480L);
			}
			MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter { Binder = new Int32ArrayBinder() };
			object obj = null;
			if (!IsEmptyStream(memoryMappedViewStream))
			{
				try
				{
					obj = binaryFormatter.Deserialize(memoryMappedViewStream);
				}
				catch
				{
				}
			}
			if (obj != null)
			{
				int[] array = (int[])obj;
				List<int> list = new List<int>(array);
				// List.Remove drops only the first match, and slot 0 could hold an equal number.
				list.Remove(Process.GetCurrentProcess().Id);
				array = list.ToArray();
				memoryMappedViewStream.Seek(0L, SeekOrigin.Begin);
				memoryMappedViewStream.Write(new byte[20480], 0, (int)memoryMappedViewStream.Length - 1);
				memoryMappedViewStream.Seek(0L, SeekOrigin.Begin);
				binaryFormatter.Serialize(memoryMappedViewStream, array);
				memoryMappedViewStream.Flush();
			}
			memoryMappedViewStream.Dispose();
			mutex.ReleaseMutex();
		}

		/// <summary>
		/// Signs out only when online and signed in, and only if no more than maxNumberOfApp copies
		/// are listed. The mutex stays held while the status object is changed.
		/// </summary>
		internal static bool TryToSignOut(int maxNumberOfApp, ref ServerService status)
		{
			bool result = false;
			if (status != null && status.IsSignedIn() && !status.IsOffline())
			{
				bool createdNew = false;
				Mutex mutex = new Mutex(initiallyOwned: false, GetIdeaVerifyRunningMutexName(), out createdNew);
				mutex.WaitOne();
				if (memoryMappedFile == null)
				{
					memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480L);
				}
				MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
				BinaryFormatter binaryFormatter = new BinaryFormatter { Binder = new Int32ArrayBinder() };
				object obj = null;
				if (!IsEmptyStream(memoryMappedViewStream))
				{
					try
					{
						obj = binaryFormatter.Deserialize(memoryMappedViewStream);
					}
					catch
					{
					}
				}
				int[] array = ((obj != null) ? ((int[])obj) : new int[0]);
				List<int> list = new List<int>(array);
				// Slot 0 is the check time, not a process, so the running count is Count - 1.
				int num = list.Count - 1;
				memoryMappedViewStream.Dispose();
				if (num <= maxNumberOfApp)
				{
					status.ExitMemory();
					status.ReplaceDialog();
					result = true;
				}
				mutex.ReleaseMutex();
			}
			return result;
		}

		/// <summary>
		/// Returns now when the list is empty. A stored 0 decodes to 2000-01-01.
		/// </summary>
		internal static DateTime GetNextLicenceCheck()
		{
			DateTime result = DateTime.Now;
			bool createdNew = false;
			Mutex mutex = new Mutex(initiallyOwned: false, GetIdeaVerifyRunningMutexName(), out createdNew);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480L);
			}
			MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter { Binder = new Int32ArrayBinder() };
			object obj = null;
			if (!IsEmptyStream(memoryMappedViewStream))
			{
				try
				{
					obj = binaryFormatter.Deserialize(memoryMappedViewStream);
				}
				catch
				{
				}
			}
			int[] array = ((obj != null) ? ((int[])obj) : new int[0]);
			List<int> list = new List<int>(array);
			if (list.Count > 0)
			{
				// Seconds since 2000-01-01 are turned into ticks (10,000,000 per second). For
				// example, 86400 gives 2000-01-02 00:00.
				long num = list[0];
				num *= 10000000;
				DateTime dateTime = new DateTime(2000, 1, 1);
				result = new DateTime(dateTime.Ticks + num);
			}
			memoryMappedViewStream.Dispose();
			mutex.ReleaseMutex();
			return result;
		}

		internal static void SetNextLicenceCheck(DateTime dt)
		{
			bool createdNew = false;
			Mutex mutex = new Mutex(initiallyOwned: false, GetIdeaVerifyRunningMutexName(), out createdNew);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480L);
			}
			MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter { Binder = new Int32ArrayBinder() };
			object obj = null;
			if (!IsEmptyStream(memoryMappedViewStream))
			{
				try
				{
					obj = binaryFormatter.Deserialize(memoryMappedViewStream);
				}
				catch
				{
				}
			}
			int[] array = ((obj != null) ? ((int[])obj) : new int[0]);
			DateTime dateTime = new DateTime(2000, 1, 1);
			// The time is stored as whole seconds since 2000-01-01, so sub-second precision is
			// lost. 2000-01-02 is stored as 86400.
			long num = dt.Ticks - dateTime.Ticks;
			num /= 10000000;
			List<int> list = new List<int>(array);
			if (list.Count > 0)
			{
				// The int cast holds about 68 years of seconds past 2000. Later values wrap.
				list[0] = (int)num;
			}
			else
			{
				// When the list is empty, the time becomes slot 0 and process IDs follow it.
				list.Add((int)num);
			}
			array = list.ToArray();
			memoryMappedViewStream.Seek(0L, SeekOrigin.Begin);
			memoryMappedViewStream.Write(new byte[20480], 0, (int)memoryMappedViewStream.Length - 1);
			memoryMappedViewStream.Seek(0L, SeekOrigin.Begin);
			binaryFormatter.Serialize(memoryMappedViewStream, array);
			memoryMappedViewStream.Flush();
			memoryMappedViewStream.Dispose();
			mutex.ReleaseMutex();
		}

		/// <summary>
		/// Returns true when every byte from the current position onward is zero, and restores the
		/// position either way.
		/// </summary>
		private static bool IsEmptyStream(System.IO.Stream stream)
		{
			long position = stream.Position;
			int num;
			while ((num = stream.ReadByte()) != -1)
			{
				if (num != 0)
				{
					stream.Seek(position, SeekOrigin.Begin);
					return false;
				}
			}
			stream.Seek(position, SeekOrigin.Begin);
			return true;
		}

		/// <summary>
		/// Any type that needs binding is refused, so deserialization fails and the caller's catch
		/// treats the data as empty.
		/// </summary>
		private sealed class Int32ArrayBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				throw new SerializationException("Only an array of integers is expected in the running application list.");
			}
		}
	}
}
