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
	/// <summary>
	/// IdeaVerifyRunning
	/// </summary>
	internal static class IdeaVerifyRunning
	{
		/// <summary>
		/// Per-user suffixes from CurrentUser make each Windows account get its own mutex, shared
		/// memory block, event and message name, so instances of different users never count
		/// against each other.
		/// </summary>
		private const string IdeaVerifyRunningName = "IdeaVerifyRunning";
		private const string IdeaVerifyRunningMutexName = "IdeaVerifyRunningMutex";
		private const string IdeaLicDialogEvent = "IDEA_LIC_DIALOG_EVENT";
		private const string IdeaLicenceChangedMsg = "IdeaLicenceChanged";

		#region Private fields

		private static MemoryMappedFile memoryMappedFile;

		#endregion //Private fields

		#region Internal static methods
		internal static string CurrentUser()
		{
			// Returns the SID string of the current Windows account, which stays the same across
			// sessions of that user.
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
		/// Write application to share Memory
		/// </summary>
		internal static void WriteAppToList()
		{
			// Write some bytes to the shared file.
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out bool createdNew);
			mutex.WaitOne();

			// The mapping is kept in a static field for the process lifetime; disposing it would
			// drop the shared block once the last process lets go and lose the count.
			if (memoryMappedFile == null)
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20 * 1024);

			MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream();

			BinaryFormatter formatter = new BinaryFormatter { Binder = new PidsBinder() };
			object pidsArray = null;

			if (!IsEmptyStream(stream))
			{
				try
				{
					pidsArray = formatter.Deserialize(stream);
				}
				catch { }
			}

			// Slot 0 of the array is not a process id: it holds the next licence check as seconds
			// since 1 Jan 2000, so every reader skips or treats it specially.
			int[] pidsInt = pidsArray == null ? Array.Empty<int>() : ((int[])pidsArray);

			var pids = new List<int>(pidsInt);
			// Reserves slot 0 when the list is empty so the first pid never lands where
			// GetNextLicenceCheck reads the date.
			if (pids.Count == 0)
				pids.Add(0);    // Nezabiram prvni pozici, u ni ukladam NextLicenceCheck, protoze po uzavreni posledniho programu se nastavi v sharefile hned na 0

			pids.Add(Process.GetCurrentProcess().Id);
			pidsInt = pids.ToArray();

			stream.Seek(0, System.IO.SeekOrigin.Begin);
			// Zeroes the old content before rewriting, because a shorter serialized array would
			// otherwise leave trailing bytes behind; the last byte of the view is left unwritten.
			stream.Write(new byte[20 * 1024], 0, ((int)stream.Length)-1);
			stream.Seek(0, System.IO.SeekOrigin.Begin);

			formatter.Serialize(stream, pidsInt);

			stream.Flush();
			stream.Dispose();

			mutex.ReleaseMutex();

			// Removal is tied to WPF application exit; a process that is killed never runs this,
			// and its pid stays in the list.
			Application.Current.Exit += (sender, args) =>
            {
				RemoveAppFromList();
            };
		}

		
		internal static void RemoveAppFromList()
		{
			// Write some bytes to the shared file.
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out bool createdNew);
			mutex.WaitOne();

			if (memoryMappedFile == null)
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20 * 1024);

			MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream();

			BinaryFormatter formatter = new BinaryFormatter { Binder = new PidsBinder() };
			object pidsArray = null;

			if (!IsEmptyStream(stream))
			{
				try
				{
					pidsArray = formatter.Deserialize(stream);
				}
				catch { }
			}

			// When the block is empty or cannot be read, nothing is written back, so a corrupt
			// block stays as it is.
			if (pidsArray != null)
			{
				int[] pidsInt = (int[])pidsArray;
				var pids = new List<int>(pidsInt);
				// List.Remove drops only the first match, which is enough because each process
				// adds its own id once.
				pids.Remove(Process.GetCurrentProcess().Id);
				pidsInt = pids.ToArray();

				stream.Seek(0, System.IO.SeekOrigin.Begin);
				stream.Write(new byte[20 * 1024], 0, ((int)stream.Length) - 1);
				stream.Seek(0, System.IO.SeekOrigin.Begin);

				formatter.Serialize(stream, pidsInt);
				stream.Flush();

			}
			stream.Dispose();
			mutex.ReleaseMutex();
		}

		internal static bool TryToSignOut(int maxNumberOfApp, ref SyneLin.WsBaseCore.DomainDictionary status)
		{
			bool ret = false;

			if (status != null && status.abk() && !status.abg())
			{
				Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out bool createdNew);
				mutex.WaitOne();

				if (memoryMappedFile == null)
					memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20 * 1024);

				MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream();

				BinaryFormatter formatter = new BinaryFormatter { Binder = new PidsBinder() };
				object pidsArray = null;

				if (!IsEmptyStream(stream))
				{
					try
					{
						pidsArray = formatter.Deserialize(stream);
					}
					catch { }
				}

				int[] pidsInt = pidsArray == null ? Array.Empty<int>() : ((int[])pidsArray);

				var pids = new List<int>(pidsInt);
				// Subtracts one for slot 0, so the result is the number of registered instances.
				// Example: {date, 1200, 3400} gives 2.
				int numProcess = pids.Count - 1;
				stream.Dispose();

				// The status calls run while the mutex is still held, so another instance cannot
				// register between the count and the sign-out.
				if (numProcess <= maxNumberOfApp)
				{
					status.ShowTreeNode();
					status.AddRegistry();

					ret = true;
				}
				mutex.ReleaseMutex();
			}

			return ret;
		}

		/// <summary>
		/// Get the date of the next licence check
		/// </summary>
		/// <returns>NextLicenceCheck</returns>
		internal static DateTime GetNextLicenceCheck()
		{
			// Falls back to now when no date is stored, so a missing entry means a check is due at
			// once.
			var ret = DateTime.Now;

			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out bool createdNew);
			mutex.WaitOne();

			if (memoryMappedFile == null)
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20 * 1024);

			MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream();

			BinaryFormatter formatter = new BinaryFormatter { Binder = new PidsBinder() };
			object pidsArray = null;

			if (!IsEmptyStream(stream))
			{
				try
				{
					pidsArray = formatter.Deserialize(stream);
				}
				catch { }
			}

			int[] pidsInt = pidsArray == null ? Array.Empty<int>() : ((int[])pidsArray);

			var pids = new List<int>(pidsInt);

			if (pids.Count > 0)
			{
				// Seconds since 1 Jan 2000 widened to long before scaling, so the tick product
				// cannot overflow int. Example: 86400 gives 2 Jan 2000 00:00.
				long nextCheck = pids[0];
				nextCheck *= TimeSpan.TicksPerSecond;
				var dt01_2000 = new DateTime(2000, 1, 1);
				ret = new DateTime(dt01_2000.Ticks + nextCheck);
			}
			stream.Dispose();
			mutex.ReleaseMutex();

			return ret;
		}

		/// <summary>
		/// Set NextLicenceCheck to MemoryFile
		/// </summary>
		/// <param name="dt">NextLicenceChekc</param>
		internal static void SetNextLicenceCheck(DateTime dt)
		{
			// Write some bytes to the shared file.
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out bool createdNew);
			mutex.WaitOne();

			if (memoryMappedFile == null)
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20 * 1024);

			MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream();

			BinaryFormatter formatter = new BinaryFormatter { Binder = new PidsBinder() };
			object pidsArray = null;

			if (!IsEmptyStream(stream))
			{
				try
				{
					pidsArray = formatter.Deserialize(stream);
				}
				catch { }
			}

			int[] pidsInt = pidsArray == null ? Array.Empty<int>() : ((int[])pidsArray);
			var dt01_2000 = new DateTime(2000, 1, 1);
			// Precision drops to whole seconds; an int holds about 68 years from 2000, and a later
			// date would wrap when cast below.
			long nextCheck = dt.Ticks - dt01_2000.Ticks;
			nextCheck /= TimeSpan.TicksPerSecond;

			var pids = new List<int>(pidsInt);

			// Overwrites slot 0 only, so the registered pids after it are kept.
			if (pids.Count > 0)
				pids[0] = (int)nextCheck;
			else
				pids.Add((int)nextCheck);

			pidsInt = pids.ToArray();

			stream.Seek(0, System.IO.SeekOrigin.Begin);
			stream.Write(new byte[20 * 1024], 0, ((int)stream.Length) - 1);
			stream.Seek(0, System.IO.SeekOrigin.Begin);

			formatter.Serialize(stream, pidsInt);

			stream.Flush();
			stream.Dispose();

			mutex.ReleaseMutex();
		}

		#region Private methods
		static bool IsEmptyStream(Stream stream)
		{
			// Scans the whole view for any non-zero byte and always seeks back, so the caller can
			// deserialize from where it started. An all-zero view counts as empty.
			long streamStartPosition = stream.Position;

			int b;
			while ((b = stream.ReadByte()) != -1)
			{
				if (b != 0)
				{
					stream.Seek(streamStartPosition, System.IO.SeekOrigin.Begin);
					return false;
				}
			}

			stream.Seek(streamStartPosition, System.IO.SeekOrigin.Begin);

			return true;
		}

		/// <summary>
		/// Allows only the list of process ids to be read from the shared memory
		/// </summary>
		private sealed class PidsBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Only int[] is accepted; any other type in the block throws, which the callers'
				// empty catch turns into "no data".
				if (typeName == typeof(int[]).FullName)
					return typeof(int[]);

				throw new SerializationException("Unexpected type in shared memory.");
			}
		}

		#endregion //Private methods
		#endregion //Internal static methods
	}
}
