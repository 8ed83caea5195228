using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using DRDModeler.DataProviderService;

namespace PrideZa.Protection
{
	/// <summary>
	/// Keeps a per-user list in a named shared memory block. Slot 0 holds the next licence check as
	/// seconds since 2000-01-01, and later slots hold process ids of running applications. Every
	/// access holds the per-user named mutex.
	/// </summary>
	internal static class IdeaVerifyRunning
	{
		private const string IdeaVerifyRunningName = "IdeaVerifyRunning";

		private const string IdeaVerifyRunningMutexName = "IdeaVerifyRunningMutex";

		private const string IdeaLicDialogEvent = "IDEA_LIC_DIALOG_EVENT";

		private const string IdeaLicenceChangedMsg = "IdeaLicenceChanged";

		private static MemoryMappedFile memoryMappedFile;

		/// <summary>
		/// This is the SID string of the current Windows user. It is appended to every shared
		/// object name so each user on one machine gets a separate list, mutex, event and message.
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
		/// Registers the current process in the shared list. An empty list gets a 0 in slot 0
		/// first, so a process id never lands in the date slot. Removal is hooked to application
		/// exit.
		/// </summary>
		internal static void WriteAppToList()
		{
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out bool _);
			mutex.WaitOne();
			// The mapping stays open for the life of the process, because a non-persisted named
			// mapping is dropped once its last handle closes.
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480L);
			}
			MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new Int32ArrayBinder();
			object obj = null;
			// An all-zero block means nothing has been written yet, and deserializing it would
			// only fail.
			if (!IsEmptyStream(memoryMappedViewStream))
			{
				// A payload that is corrupt or of a type the binder rejects is treated as an empty
				// list.
				try
				{
					obj = binaryFormatter.Deserialize(memoryMappedViewStream);
				}
				catch
				{
				}
			}
			var arr = (obj != null) ? ((int[])obj) : new int[0];
			System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>(arr);
			if (list.Count == 0)
			{
				list.Add(0);
			}
			list.Add(Process.GetCurrentProcess().Id);
			int[] value = list.ToArray();
			// The block is zeroed before writing so bytes from a longer earlier array cannot trail
			// the new one.
			memoryMappedViewStream.Seek(0L, SeekOrigin.Begin);
			memoryMappedViewStream.Write(new byte[20480], 0, (int)memoryMappedViewStream.Length - 1);
			memoryMappedViewStream.Seek(0L, SeekOrigin.Begin);
			binaryFormatter.Serialize(memoryMappedViewStream, value);
			memoryMappedViewStream.Flush();
			memoryMappedViewStream.Dispose();
			mutex.ReleaseMutex();
			Application.Current.Exit += delegate(object sender, ExitEventArgs args)
			{
				RemoveAppFromList();
			};
		}

		/// <summary>
		/// Removes the first occurrence of this process id. If nothing could be read, the block is
		/// left as it was.
		/// </summary>
		internal static void RemoveAppFromList()
		{
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out bool _);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480L);
			}
			MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new Int32ArrayBinder();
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
				System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>(array);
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
		/// Counts the running applications, not counting slot 0. At most maxNumberOfApp of them,
		/// calls the two status methods and returns true. A null status or failed status checks
		/// give false without touching shared memory.
		/// </summary>
		internal static bool TryToSignOut(int maxNumberOfApp, ref XmlFileResolver status)
		{
			bool result = false;
			if (status != null && status.eav() && !status.ear())
			{
				Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out bool _);
				mutex.WaitOne();
				if (memoryMappedFile == null)
				{
					memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480L);
				}
				MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				binaryFormatter.Binder = new Int32ArrayBinder();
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
				var arr = (obj != null) ? ((int[])obj) : new int[0];
				System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>(arr);
				// Slot 0 is not an application. For example, [t, 100, 200] gives 2.
				int num = list.Count - 1;
				memoryMappedViewStream.Dispose();
				// The count check and the status calls both run while the mutex is held.
				if (num <= maxNumberOfApp)
				{
					status.AllocateSelection();
					status.RegisterTreeNode();
					result = true;
				}
				mutex.ReleaseMutex();
			}
			return result;
		}

		/// <summary>
		/// Returns the current time when the list is empty or unreadable.
		/// </summary>
		internal static System.DateTime GetNextLicenceCheck()
		{
			System.DateTime result = System.DateTime.Now;
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out bool _);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480L);
			}
			MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new Int32ArrayBinder();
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
			var arr = (obj != null) ? ((int[])obj) : new int[0];
			System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>(arr);
			if (list.Count > 0)
			{
				// Slot 0 holds seconds, at 10,000,000 ticks per second. For example, 86400 gives
				// 2000-01-02 00:00.
				long num = list[0];
				num *= 10000000;
				System.DateTime dateTime = new System.DateTime(2000, 1, 1);
				result = new System.DateTime(dateTime.Ticks + num);
			}
			memoryMappedViewStream.Dispose();
			mutex.ReleaseMutex();
			return result;
		}

		/// <summary>
		/// Stores dt as whole seconds after 2000-01-01, dropping any fraction. The int cast limits
		/// the range to about 68 years either side.
		/// </summary>
		internal static void SetNextLicenceCheck(System.DateTime dt)
		{
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out bool _);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480L);
			}
			MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new Int32ArrayBinder();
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
			var arr = (obj != null) ? ((int[])obj) : new int[0];
			System.DateTime dateTime = new System.DateTime(2000, 1, 1);
			long num = dt.Ticks - dateTime.Ticks;
			num /= 10000000;
			System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>(arr);
			if (list.Count > 0)
			{
				// Only slot 0 is overwritten, and the process ids are kept.
				list[0] = (int)num;
			}
			else
			{
				list.Add((int)num);
			}
			arr = list.ToArray();
			memoryMappedViewStream.Seek(0L, SeekOrigin.Begin);
			memoryMappedViewStream.Write(new byte[20480], 0, (int)memoryMappedViewStream.Length - 1);
			memoryMappedViewStream.Seek(0L, SeekOrigin.Begin);
			binaryFormatter.Serialize(memoryMappedViewStream, arr);
			memoryMappedViewStream.Flush();
			memoryMappedViewStream.Dispose();
			mutex.ReleaseMutex();
		}

		/// <summary>
		/// Returns true when every byte from the current position to the end is zero. The position
		/// is restored either way, so the caller reads from the same place.
		/// </summary>
		private static bool IsEmptyStream(Stream stream)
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
		/// Allows only int[] to be deserialized from shared memory. The exception for any other
		/// type is swallowed by callers, which then see an empty list.
		/// </summary>
		private sealed class Int32ArrayBinder : SerializationBinder
		{
			public override System.Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(int[]).FullName)
				{
					return typeof(int[]);
				}
				throw new SerializationException("Unexpected type in shared application list.");
			}
		}
	}
}
