/*
 * Keeps a per-user list of running app processes in a named 20 KiB shared memory map, guarded by a
 * named mutex, so separate processes can count how many are open. The map holds one
 * BinaryFormatter-serialized int array. Slot 0 stores the next licence check as seconds from a
 * fixed base date, and later slots hold process IDs. Each method takes the mutex, opens the map
 * lazily, reads the array, edits it, zeroes the map and writes the array back before releasing the
 * mutex.
 */
using PrideZa.Plugin;
using PrideZa.SMember.Views;
using Prism.Events;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.IO.Pipes;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Threading;
using System.Windows;

namespace PrideZa.Protection
{
	/// <summary>
	/// Used to limit number of apps using IDEA_MEMBER
	/// </summary>
	static class IdeaVerifyRunning
	{
		const string IdeaVerifyRunningName = "IdeaVerifyRunning";
		const string IdeaVerifyRunningMutexName = "IdeaVerifyRunningMutex";
        const string IdeaLicDialogEvent = @"IDEA_LIC_DIALOG_EVENT";
        const string IdeaLicenceChangedMsg = "IdeaLicenceChanged";

		/// <summary>
		/// Opened on first use by any method and kept for the life of the process; holding the
		/// handle keeps the named map alive between calls.
		/// </summary>
		static MemoryMappedFile memoryMappedFile = null;

        /// <summary>
        /// Returns the SID string of the current Windows user. Every shared object name below ends
        /// with it, so each user gets a separate list, mutex and event.
        /// </summary>
        internal static string CurrentUser()
		{
			return WindowsIdentity.GetCurrent().User.Value;
		}

		internal static string GetIdeaVerifyRunningName()
		{
			return "Local\\" + IdeaVerifyRunningName + "_" + CurrentUser();
		}

		internal static string GetIdeaVerifyRunningMutexName()
		{
			// The mutex uses the Global\ namespace, while the map and event names use Local\.
			return "Global\\" + IdeaVerifyRunningMutexName + "_" + CurrentUser();
		}

        internal static string GetIdeaLicDialogEventName()
        {
            return "Local\\" + IdeaLicDialogEvent + "_" + CurrentUser();
        }
        internal static string GetIdeaLicenceChangedMsg()
        {
            return IdeaLicenceChangedMsg + "_" + CurrentUser();
        }

        internal static void WriteAppToList()
		{
			bool createdNew;
			// Because initiallyOwned is false, the WaitOne call below blocks until no other
			// process holds the mutex.
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
			mutex.WaitOne();
			int[] messages = null;
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20 * 1024, MemoryMappedFileAccess.ReadWrite);
			}
			MemoryMappedViewStream mmfStream = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			// The binder resolves only int[] and int. Any other type name throws a
			// SerializationException, which the empty catch swallows, so messages stays null.
			binaryFormatter.Binder = new IntArrayBinder();
			// An all-zero map, as after creation, is treated as holding no list and is not
			// deserialized.
			if (IsEmptyStream(mmfStream) == false)
			{
				try
				{
					messages = (int[])binaryFormatter.Deserialize(mmfStream);
				}
				catch { }
			}
			if (messages == null)
			{
				messages = Array.Empty<int>();
			}
			List<int> appList = new List<int>(messages);
			// A fresh list first gets a zero next-check value in slot 0, so process IDs always
			// start at index 1. Example: an empty map gives [0, pid], and [s, 1200] gives [s,
			// 1200, pid].
			if (appList.Count == 0)
			{
				appList.Add(0);
			}
			// part to set next licence check to the same value as in file or 0
			appList.Add(Process.GetCurrentProcess().Id);
			messages = appList.ToArray();

			long start = mmfStream.Seek(0, SeekOrigin.Begin);
			byte[] emptyStreamBuffer = new byte[20 * 1024];
			// Zeroes the view before writing, so that after the list shrinks no bytes of the
			// previous, longer array remain behind the new one.
			mmfStream.Write(emptyStreamBuffer, 0, (int)mmfStream.Length - 1);
			long end = mmfStream.Seek(0, SeekOrigin.Begin);
			// set stream to start otherwise exception
			binaryFormatter.Serialize(mmfStream, messages);
			mmfStream.Flush();
			mmfStream.Dispose();
			mutex.ReleaseMutex();

			// Needs a running WPF Application, because Application.Current is null otherwise. Each
			// call adds another exit handler that removes this process's ID.
			Application.Current.Exit += delegate (object sender, ExitEventArgs args)
			{
				RemoveAppFromList();
			};
		}

		/// <summary>
		/// Removes the first occurrence of this process's ID and rewrites the list, leaving slot 0
		/// as it was. If the map is empty or unreadable, nothing is written.
		/// </summary>
		internal static void RemoveAppFromList()
		{
			bool createdNew;
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20 * 1024, MemoryMappedFileAccess.ReadWrite);
			}
			MemoryMappedViewStream mmfStream = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new IntArrayBinder();
			int[] messages = null;
			if (IsEmptyStream(mmfStream) == false)
			{
				try
				{
					messages = (int[])binaryFormatter.Deserialize(mmfStream);
				}
				catch { }
			}

			if (messages != null)
			{
				List<int> appList = new List<int>(messages);
				appList.Remove(Process.GetCurrentProcess().Id);

				messages = appList.ToArray();

				long start = mmfStream.Seek(0, SeekOrigin.Begin);
				byte[] emptyStreamBuffer = new byte[20 * 1024];
				mmfStream.Write(emptyStreamBuffer, 0, (int)mmfStream.Length - 1);

				long end = mmfStream.Seek(0, SeekOrigin.Begin);
				binaryFormatter.Serialize(mmfStream, messages);
				mmfStream.Flush();
			}
			mmfStream.Dispose();
			mutex.ReleaseMutex();
		}

		/// <summary>
		/// Returns true only when status is a client that is not connected and the list holds at
		/// most maxNumberOfApp process IDs. In that case it disposes the status stream and deletes
		/// its activator while still holding the mutex; otherwise status is left as it is.
		/// </summary>
		internal static bool TryToSignOut(int maxNumberOfApp, ref PipeRuntimeStatus status)
		{
			bool canceled = false;
			if (status != null)
			{
				if (status.IsClient())
				{
					if (!status.IsConnected())
					{
						bool createdNew;
						Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
						mutex.WaitOne();
						if (memoryMappedFile == null)
						{
							memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20 * 1024, MemoryMappedFileAccess.ReadWrite);
						}
						MemoryMappedViewStream mmfStream = memoryMappedFile.CreateViewStream();
						BinaryFormatter binaryFormatter = new BinaryFormatter();
						binaryFormatter.Binder = new IntArrayBinder();
						int[] messages = null;
						if (IsEmptyStream(mmfStream) == false)
						{
							try
							{
								messages = (int[])binaryFormatter.Deserialize(mmfStream);
							}
							catch { }
						}

						if (messages == null)
						{
							messages = Array.Empty<int>();
						}
						List<int> appList = new List<int>(messages);
						// Example: [s, 1200, 1234] gives 2. An empty map gives -1, which passes
						// any limit of zero or more.
						int currentAppCount = appList.Count - 1; // minus one as a member is added as the first
						mmfStream.Dispose();

						if (currentAppCount <= maxNumberOfApp)
						{
							status.DisposeStream();
							status.DeleteActivator();
							canceled = true;
						}
						mutex.ReleaseMutex();
					}
				}
			}
			return canceled;
		}


		/// <summary>
		/// Returns the current UTC time when the list is empty or unreadable; otherwise it converts
		/// slot 0 from seconds back to a DateTime.
		/// </summary>
		internal static DateTime GetNextLicenceCheck()
		{
			DateTime dtNextCheck = DateTime.UtcNow;
			bool createdNew;
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20 * 1024, MemoryMappedFileAccess.ReadWrite);
			}
			MemoryMappedViewStream mmfStream = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new IntArrayBinder();
			int[] messages = null;
			if (IsEmptyStream(mmfStream) == false)
			{
				try
				{
					messages = (int[])binaryFormatter.Deserialize(mmfStream);
				}
				catch { }
			}
			if (messages == null)
			{
				messages = Array.Empty<int>();
			}
			List<int> appList = new List<int>(messages);
			if (appList.Count > 0)
			{
				int numSecondsInMessage0 = appList[0];
				// An int multiplied by the long TicksPerSecond is computed as a long, so 86400
				// seconds gives 864000000000 ticks, which is one day after the base date. The
				// resulting DateTime has Kind Unspecified.
				long numTicks = numSecondsInMessage0 * TimeSpan.TicksPerSecond;
				DateTime baseDt = new DateTime(2000, 1, 1);
				long nextCheckTicks = baseDt.Ticks + numTicks;
				dtNextCheck = new DateTime(nextCheckTicks);
			}
			mmfStream.Dispose();
			mutex.ReleaseMutex();
			return dtNextCheck;
		}

		internal static void SetNextLicenceCheck(DateTime dt)
		{
			bool createdNew;
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20 * 1024, MemoryMappedFileAccess.ReadWrite);
			}
			MemoryMappedViewStream mmfStream = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new IntArrayBinder();
			int[] messages = null;
			if (IsEmptyStream(mmfStream) == false)
			{
				try
				{
					messages = (int[])binaryFormatter.Deserialize(mmfStream);
				}
				catch { }
			}
			if (messages == null)
			{
				messages = Array.Empty<int>();
			}
			DateTime baseDt = new DateTime(2000, 1, 1);
			long ticks = dt.Ticks - baseDt.Ticks;
			// Integer division drops fractions of a second, so a dt one day and 1.5 seconds after
			// the base date stores 86401.
			ticks /= TimeSpan.TicksPerSecond;
			int numSeconds = (int)ticks; // ok, the capacity of int is up to 2068
			List<int> appList = new List<int>(messages);
			if (appList.Count > 0)
			{
				appList[0] = numSeconds;
			}
			else
			{
				appList.Insert(0, numSeconds);
			}
			messages = appList.ToArray();

			long start = mmfStream.Seek(0, SeekOrigin.Begin);
			byte[] emptyStreamBuffer = new byte[20 * 1024];
			mmfStream.Write(emptyStreamBuffer, 0, (int)mmfStream.Length - 1);
			long end = mmfStream.Seek(0, SeekOrigin.Begin);
			// set stream to start otherwise exception
			binaryFormatter.Serialize(mmfStream, messages);
			mmfStream.Flush();
			mmfStream.Dispose();
			mutex.ReleaseMutex();
		}

		/// <summary>
		/// Scans from the current position to the end and returns false at the first nonzero byte.
		/// The position is restored on both paths, so the caller can deserialize from where it
		/// started.
		/// </summary>
		private static bool IsEmptyStream(Stream stream)
		{
			long currentPosition = stream.Position;
			for (int nextByte = stream.ReadByte(); nextByte != -1; nextByte = stream.ReadByte())
			{
				if (nextByte != 0)
				{
					stream.Seek(currentPosition, SeekOrigin.Begin);
					return false;
				}

			}

			stream.Seek(currentPosition, SeekOrigin.Begin);
			return true;
		}

		/// <summary>
		/// Allows only integer arrays to be read from the shared list
		/// </summary>
		private sealed class IntArrayBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(int[]).FullName || typeName == typeof(int).FullName)
				{
					return Type.GetType(typeName);
				}
				throw new SerializationException("Unexpected type in the shared list: " + typeName);
			}
		}
	}
}
