using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Threading;
using System.Windows;

namespace PrideZa.Protection
{
	internal static class IdeaVerifyRunning
	{
		/// <summary>
		/// The name of the IdeaVerify application running list.
		/// </summary>
		private const string IdeaVerifyRunningName = "IdeaVerifyRunning";

		/// <summary>
		/// The name of the IdeaVerify application running mutex.
		/// </summary>
		private const string IdeaVerifyRunningMutexName = "IdeaVerifyRunningMutex";

		/// <summary>
		/// The name response from IdeaVerify application.
		/// </summary>
		private const string IdeaLicDialogEvent = "IDEA_LIC_DIALOG_EVENT";

		/// <summary>
		/// The message contains id of Licence, when Licence has been changed.
		/// </summary>
		private const string IdeaLicenceChangedMsg = "IdeaLicenceChanged";

		/// <summary>
		/// memory mapped file
		/// </summary>
		private static MemoryMappedFile memoryMappedFile;

		/// <summary>
		/// The current user.
		/// </summary>
		/// <returns>string of current user</returns>
		internal static string CurrentUser()
		{
			return WindowsIdentity.GetCurrent().Name;
		}

		/// <summary>
		/// Gets the name of IdeaVerifyRunning shared memory (unique each session).
		/// </summary>
		/// <returns>string with the name</returns>
		internal static string GetIdeaVerifyRunningName()
		{
			// Including the session id keeps lists of different logged-on sessions apart; all four
			// names follow the same IDEA_{name}_{session} pattern.
			return string.Format("IDEA_{0}_{1}", IdeaVerifyRunning.IdeaVerifyRunningName, Process.GetCurrentProcess().SessionId);
		}

		/// <summary>
		/// Gets the name of IdeaVerifyRunning mutex (unique each session).
		/// </summary>
		/// <returns>string with mutex name</returns>
		internal static string GetIdeaVerifyRunningMutexName()
		{
			return string.Format("IDEA_{0}_{1}", IdeaVerifyRunning.IdeaVerifyRunningMutexName, Process.GetCurrentProcess().SessionId);
		}

		/// <summary>
		/// Gets the name of IdeaLicDialog event handle (unique each session).
		/// </summary>
		/// <returns>string with the event handle name</returns>
		internal static string GetIdeaLicDialogEventName()
		{
			return string.Format("IDEA_{0}_{1}", IdeaVerifyRunning.IdeaLicDialogEvent, Process.GetCurrentProcess().SessionId);
		}

		/// <summary>
		/// Gets the name of the licence changed message (unique each session).
		/// </summary>
		/// <returns>string with the message name</returns>
		internal static string GetIdeaLicenceChangedMsg()
		{
			return string.Format("IDEA_{0}_{1}", IdeaVerifyRunning.IdeaLicenceChangedMsg, Process.GetCurrentProcess().SessionId);
		}

		internal static void WriteAppToList()
		{
			// set mutex at each process
			bool createdNew;
			// The named mutex serialises access across all processes in the session; the shared
			// view is always read and rewritten only while it is held.
			Mutex oneProcessInProgramAccess = new Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
			oneProcessInProgramAccess.WaitOne();

			if (memoryMappedFile == null)
			{
				// The 20480-byte size must match the buffer used to clear the view and must hold
				// the serialized array.
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480L);
			}

			MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream();
			BinaryFormatter formatter = CreateFormatter();
			object serializableValue = null;
			if (IsEmptyStream(stream) == false)
			{
				try
				{
					serializableValue = formatter.Deserialize(stream);
				}
				catch                                 // maybe someone has changed format of inner parameters
				{
				}
			}

			int[] store = ((serializableValue != null) ? (int[])serializableValue : Array.Empty<int>());

			List<int> licenceStorageIdea = new List<int>(store);

			// Slot 0 is reserved for the next licence check; a fresh list gets a zero there so
			// process ids always start at index 1.
			if (licenceStorageIdea.Count == 0)
			{
				licenceStorageIdea.Add(0);
			}

			licenceStorageIdea.Add(Process.GetCurrentProcess().Id);

			store = licenceStorageIdea.ToArray();
			stream.Seek(0, SeekOrigin.Begin);
			// Zeroes the view before writing so a shorter payload leaves no stale bytes, which
			// would make IsEmptyStream and Deserialize misread the region.
			stream.Write(new byte[20480], 0, (int)stream.Length - 1);
			stream.Seek(0, SeekOrigin.Begin);
			formatter.Serialize(stream, store);
			stream.Flush();

			stream.Dispose();
			oneProcessInProgramAccess.ReleaseMutex();

			// Each call subscribes another handler, and removal drops only one matching id per
			// call.
			Application.Current.Exit += (sender, args) =>
			{
				RemoveAppFromList();
			};
		}

		internal static void RemoveAppFromList()
		{
			// set mutex at each process
			bool createdNew;
			Mutex oneProcessInProgramAccess = new Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
			oneProcessInProgramAccess.WaitOne();

			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480L);
			}

			MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream();
			BinaryFormatter formatter = CreateFormatter();

			object serializableValue = null;
			if (IsEmptyStream(stream) == false)
			{
				try
				{
					serializableValue = formatter.Deserialize(stream);
				}
				catch                    // maybe someone has changed format of inner parameters
				{
				}
			}

			if (serializableValue != null)
			{
				int[] store = (int[])serializableValue;
				List<int> licenceStorageIdea = new List<int>(store);
				licenceStorageIdea.Remove(Process.GetCurrentProcess().Id);
				store = licenceStorageIdea.ToArray();
				stream.Seek(0, SeekOrigin.Begin);
				stream.Write(new byte[20480], 0, (int)stream.Length - 1);
				stream.Seek(0, SeekOrigin.Begin);
				formatter.Serialize(stream, store);
				stream.Flush();
			}

			stream.Dispose();
			oneProcessInProgramAccess.ReleaseMutex();
		}

		/// <summary>
		/// It reads a list of users. If there are fewer users than a given value, then the user with given status can be put out queue.
		/// </summary>
		/// <param name="maxNumberOfApp">max number of app in the same time</param>
		/// <param name="status">status of the user</param>
		/// <returns>true if a user can be removed from a queue </returns>
		internal static bool TryToSignOut(int maxNumberOfApp, ref LicenceStatus status)
		{
			bool tryToSignOutSucceeded = false;

			if (status != null)
			{
				if (status.RunExeWithoutSignOut() && !status.LicenseRemovedFromUse())
				{
					// set mutex at each process
					bool createdNew;
					Mutex oneProcessInProgramAccess = new Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
					oneProcessInProgramAccess.WaitOne();

					if (memoryMappedFile == null)
					{
						memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480L);
					}

					MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream();
					BinaryFormatter formatter = CreateFormatter();
					object serializableValue = null;
					if (IsEmptyStream(stream) == false)
					{
						try
						{
							serializableValue = formatter.Deserialize(stream);
						}
						catch                    // maybe someone has changed format of inner parameters
						{
						}
					}

					// Slot 0 holds the next licence check time, so the process count is the array
					// length minus one.
					int[] store = ((serializableValue != null) ? (int[])serializableValue : Array.Empty<int>());
					// With an empty or unreadable list this gives -1, which always passes the
					// limit check below.
					int nrUsersNew = new List<int>(store).Count - 1;
					stream.Dispose();
					// Status is updated while the mutex is still held, so no other instance
					// changes the list between the count and the sign-out.
					if (nrUsersNew <= maxNumberOfApp)
					{
						status.UpdateXmlFile();
						status.UnregisterVector();
						tryToSignOutSucceeded = true;
					}

					oneProcessInProgramAccess.ReleaseMutex();
				}
			}

			return tryToSignOutSucceeded;
		}

		/// <summary>
		/// Gets the next check of licence.
		/// </summary>
		/// <returns>datetime with next check of licence</returns>
		internal static DateTime GetNextLicenceCheck()
		{
			DateTime nowTime = DateTime.Now;
			bool createdNew;
			Mutex oneProcessInProgramAccess = new Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
			oneProcessInProgramAccess.WaitOne();

			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480L);
			}

			MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream();
			BinaryFormatter formatter = CreateFormatter();
			object serializableValue = null;
			if (IsEmptyStream(stream) == false)
			{
				try
				{
					serializableValue = formatter.Deserialize(stream);
				}
				catch                    // maybe someone has changed format of inner parameters
				{
				}
			}

			int[] store = ((serializableValue != null) ? (int[])serializableValue : Array.Empty<int>());

			List<int> licenceStorageIdea = new List<int>(store);

			// With an empty or unreadable list the current local time is returned.
			if (licenceStorageIdea.Count > 0)
			{
				long tDiff = licenceStorageIdea[0];
				// Widened to long before multiplying by 10,000,000 ticks per second so large
				// second counts do not overflow.
				tDiff = tDiff * TimeSpan.TicksPerSecond;
				DateTime oldTime = new DateTime(2000, 1, 1);
				nowTime = new DateTime(oldTime.Ticks + tDiff);
			}

			stream.Dispose();
			oneProcessInProgramAccess.ReleaseMutex();

			return nowTime;
		}

		/// <summary>
		/// Updates a time of this instance for API.
		/// </summary>
		/// <param name="dt">datetime</param>
		internal static void SetNextLicenceCheck(DateTime dt)
		{
			// set mutex at each process
			bool createdNew;
			Mutex oneProcessInProgramAccess = new Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
			oneProcessInProgramAccess.WaitOne();

			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480L);
			}

			MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream();
			BinaryFormatter formatter = CreateFormatter();
			object serializableValue = null;
			if (IsEmptyStream(stream) == false)
			{
				try
				{
					serializableValue = formatter.Deserialize(stream);
				}
				catch                    // maybe someone has changed format of inner parameters
				{
				}
			}

			int[] store = ((serializableValue != null) ? (int[])serializableValue : Array.Empty<int>());
			DateTime oldTime = new DateTime(2000, 1, 1);
			// Stored as whole seconds since 1 January 2000 to fit an int; for example 1 January
			// 2000 00:01:30 is stored as 90. Sub-second parts are dropped.
			long tDiff64 = dt.Ticks - oldTime.Ticks;
			tDiff64 /= TimeSpan.TicksPerSecond;
			// An int of seconds covers about 68 years from 2000; later dates do not fit in the
			// cast.
			int tDiff = (int)tDiff64;
			List<int> licenceStorage = new List<int>(store);
			if (licenceStorage.Count > 0)
			{
				// Replaces only slot 0 and keeps every registered process id behind it.
				licenceStorage[0] = tDiff;
			}
			else
			{
				licenceStorage.Add(tDiff);
			}

			store = licenceStorage.ToArray();
			stream.Seek(0, SeekOrigin.Begin);
			stream.Write(new byte[20480], 0, (int)stream.Length - 1);
			stream.Seek(0, SeekOrigin.Begin);
			formatter.Serialize(stream, store);
			stream.Flush();
			stream.Dispose();

			oneProcessInProgramAccess.ReleaseMutex();
		}

		/// <summary>
		/// Determines whether the specified stream is empty.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <returns>
		///   <c>true</c> if the specified stream is empty; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsEmptyStream(Stream stream)
		{
			long pos = stream.Position;

			// Reads to the end of the view; any nonzero byte means serialized data is present. The
			// start position is restored in both branches so the following Deserialize reads from
			// it.
			for (int b = stream.ReadByte(); b != -1; b = stream.ReadByte())
			{
				if (b != 0)
				{
					stream.Seek(pos, SeekOrigin.Begin);
					return false;
				}
			}

			stream.Seek(pos, SeekOrigin.Begin);
			return true;
		}

		/// <summary>
		/// Creates a formatter that reads only arrays of primitive values.
		/// </summary>
		/// <returns>the formatter</returns>
		private static BinaryFormatter CreateFormatter()
		{
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Binder = new PrimitiveArrayBinder();
			return formatter;
		}

		private sealed class PrimitiveArrayBinder : SerializationBinder
		{
			/// <summary>
			/// Every type lookup throws, so a payload naming any non-built-in type fails and the
			/// read is treated like an empty list.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				throw new SerializationException("Unexpected type in the shared list.");
			}
		}
	}
}
