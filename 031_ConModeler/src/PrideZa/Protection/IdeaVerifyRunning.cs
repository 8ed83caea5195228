using System;
using System.Security.Principal;
using System.Threading;
using System.IO.MemoryMappedFiles;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Windows;
using System.Collections.Generic;
using SyneLin.LTools;
using System.Diagnostics;

namespace PrideZa.Protection
{
	/// <summary>
	/// Per-user shared state: a named memory-mapped block that holds one BinaryFormatter int[] and
	/// is guarded by a named mutex. Element 0 is the next licence check, in seconds since 1 Jan
	/// 2000, and the remaining elements are process ids of running instances.
	/// </summary>
	internal static class IdeaVerifyRunning
	{
		private const string IdeaVerifyRunningName = "IdeaVerifyRunning";
		private const string IdeaVerifyRunningMutexName = "IdeaVerifyRunningMutex";
		private const string IdeaLicDialogEvent = "IDEA_LIC_DIALOG_EVENT";
		private const string IdeaLicenceChangedMsg = "IdeaLicenceChanged";

		private static MemoryMappedFile memoryMappedFile = null;

		/// <summary>
		/// The user's SID is appended to every shared name, so each Windows user on a machine gets
		/// their own mutex, map, event and message.
		/// </summary>
		internal static string CurrentUser()
		{
			WindowsIdentity identity = WindowsIdentity.GetCurrent();
			return identity.User.Value;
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

		internal static void WriteAppToList()
		{
			bool createdNew;
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
			// Waits with no timeout; if a process that held the mutex ended without releasing it,
			// WaitOne throws AbandonedMutexException.
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				// The map is kept in a static field for the life of the process so the named block
				// stays open; every method must use the same 20480-byte capacity.
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480);
			}

			MemoryMappedViewStream mms = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			object obj = null;
			// A new mapping is zero-filled, so all zero bytes means nothing has been written yet.
			// Read failures are swallowed, so unreadable contents are treated as an empty list.
			if (!IsEmptyStream(mms))
			{
				try
				{
					obj = ReadAppCache(mms);
				}
				catch
				{

				}
			}

			int[] appCache;
			if (obj == null)
			{
				appCache = Array.Empty<int>();
			}
			else
			{
				appCache = (int[])obj;
			}

			List<int> procCache = new List<int>(appCache);
			// Slot 0 is kept for the next check time, so process ids start at index 1; a
			// placeholder 0 reads back as 1 Jan 2000, so a check is due.
			if (procCache.Count == 0)
			{
				procCache.Add(0);
			}
			procCache.Add(Process.GetCurrentProcess().Id);
			appCache = procCache.ToArray();
			mms.Seek(0, SeekOrigin.Begin);
			// Clears the block so bytes from a longer earlier array do not remain after the new
			// one.
			mms.Write(new byte[20480], 0, (int)mms.Length - 1);
			mms.Seek(0, SeekOrigin.Begin);
			binaryFormatter.Serialize(mms, appCache);
			mms.Flush();

			mms.Dispose();

			mutex.ReleaseMutex();

			// Needs a WPF Application.Current; this process's id is removed when the application
			// exits.
			Application.Current.Exit += new ExitEventHandler((sender, args)=>{
				RemoveAppFromList();
			});
		}

		internal static void RemoveAppFromList()
		{
			bool result;
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out result);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480);
			}

			MemoryMappedViewStream mms = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			object obj = null;
			if (!IsEmptyStream(mms))
			{
				try
				{
					obj = ReadAppCache(mms);
				}
				catch
				{

				}
			}

			if (obj != null)
			{
				int[] appCache = (int[])obj;

				List<int> procCache = new List<int>(appCache);
				// List.Remove drops only the first matching id; nothing is rewritten if the list
				// could not be read.
				procCache.Remove(Process.GetCurrentProcess().Id);
				appCache = procCache.ToArray();
				mms.Seek(0, SeekOrigin.Begin);
				mms.Write(new byte[20480], 0, (int)mms.Length - 1);
				mms.Seek(0, SeekOrigin.Begin);
				binaryFormatter.Serialize(mms, appCache);
				mms.Flush();
			}

			mms.Dispose();

			mutex.ReleaseMutex();
		}

		/// <summary>
		/// Signs out only for an authentication sign-in without keep-me-signed, and only when the
		/// listed instances number maxNumberOfApp or fewer. Count - 1 skips slot 0: [t, 1200, 3400]
		/// gives 2, so with maxNumberOfApp 1 there is no sign-out. An empty list gives -1, so
		/// sign-out happens. Returns true if it signed out.
		/// </summary>
		internal static bool TryToSignOut(int maxNumberOfApp, ref ModuleStatus status)
		{
			bool result = false;
			if (status != null && status.IsAuthenticationSignIn() && !status.IsKeepMeSignedEnabled())
			{
				bool createdNew;
				Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
				mutex.WaitOne();
				if (memoryMappedFile == null)
				{
					memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480);
				}

				MemoryMappedViewStream mms = memoryMappedFile.CreateViewStream();
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				object obj = null;
				if (!IsEmptyStream(mms))
				{
					try
					{
						obj = ReadAppCache(mms);
					}
					catch
					{

					}
				}

				int[] appCache;
				if (obj == null)
				{
					appCache = Array.Empty<int>();
				}
				else
				{
					appCache = (int[])obj;
				}

				List<int> procCache = new List<int>(appCache);
				int numberOfApp = procCache.Count - 1;

				mms.Dispose();

				if (numberOfApp <= maxNumberOfApp)
				{
					// Runs while the mutex is held, so no other instance can register in the
					// meantime.
					status.ReturnLicense();
					status.SetAuthenticationSignOut();
					result = true;
				}

				mutex.ReleaseMutex();
			}

			return result;
		}

		/// <summary>
		/// Returns DateTime.Now when nothing is stored. Slot 0 is whole seconds: 86400 gives 2 Jan
		/// 2000 00:00.
		/// </summary>
		internal static DateTime GetNextLicenceCheck()
		{
			DateTime nextLicenceCheck = DateTime.Now;
			bool createdNew;
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480);
			}

			MemoryMappedViewStream mms = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			object obj = null;
			if (!IsEmptyStream(mms))
			{
				try
				{
					obj = ReadAppCache(mms);
				}
				catch
				{

				}
			}

			int[] appCache;
			if (obj == null)
			{
				appCache = Array.Empty<int>();
			}
			else
			{
				appCache = (int[])obj;
			}

			List<int> procCache = new List<int>(appCache);
			if (procCache.Count > 0)
			{
				Int64 ticks = procCache[0];
				ticks *= TimeSpan.TicksPerSecond;
				DateTime ticksStart = new DateTime(2000, 1, 1);
				nextLicenceCheck = new DateTime(ticksStart.Ticks + ticks);
			}

			mms.Dispose();

			mutex.ReleaseMutex();

			return nextLicenceCheck;
		}

		internal static void SetNextLicenceCheck(DateTime dt)
		{
			bool createdNew;
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
			mutex.WaitOne();
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480);
			}

			MemoryMappedViewStream mms = memoryMappedFile.CreateViewStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			object obj = null;
			if (!IsEmptyStream(mms))
			{
				try
				{
					obj = ReadAppCache(mms);
				}
				catch
				{

				}
			}

			int[] appCache;
			if (obj == null)
			{
				appCache = Array.Empty<int>();
			}
			else
			{
				appCache = (int[])obj;
			}

			DateTime ticksStart = new DateTime(2000, 1, 1);
			// Truncates to whole seconds: 1 Jan 2000 00:01:30.7 stores 90. The int cast is
			// unchecked, so dates before 2000 become negative and seconds past int.MaxValue wrap.
			Int64 ticks = dt.Ticks - ticksStart.Ticks;
			ticks /= TimeSpan.TicksPerSecond;
			List<int> procCache = new List<int>(appCache);
			// With no list, the time becomes the only element, and ids added later start at index
			// 1.
			if (procCache.Count > 0)
			{
				procCache[0] = (int)ticks;
			}
			else
			{
				procCache.Add((int)ticks);
			}

			appCache = procCache.ToArray();
			mms.Seek(0, SeekOrigin.Begin);
			mms.Write(new byte[20480], 0, (int)mms.Length - 1);
			mms.Seek(0, SeekOrigin.Begin);
			binaryFormatter.Serialize(mms, appCache);
			mms.Flush();

			mms.Dispose();

			mutex.ReleaseMutex();
		}

		/// <summary>
		/// True when every byte from the current position to the end is zero; the position is
		/// restored either way.
		/// </summary>
		private static bool IsEmptyStream(Stream stream)
		{
			long position = stream.Position;
			int readByte = stream.ReadByte();
			while (readByte != -1)
			{
				if (readByte != 0)
				{
					stream.Seek(position, SeekOrigin.Begin);
					return false;
				}
				readByte = stream.ReadByte();
			}
			stream.Seek(position, SeekOrigin.Begin);
			return true;
		}

		// Reads an int[] written by BinaryFormatter (header record followed by an ArraySinglePrimitive record of Int32)
		private static int[] ReadAppCache(Stream stream)
		{
			using (BinaryReader reader = new BinaryReader(stream, System.Text.Encoding.UTF8, true))
			{
				if (reader.ReadByte() != 0) return null;
				reader.ReadInt32();
				reader.ReadInt32();
				if (reader.ReadInt32() != 1 || reader.ReadInt32() != 0) return null;
				if (reader.ReadByte() != 15) return null;
				reader.ReadInt32();
				int length = reader.ReadInt32();
				// Any mismatch returns null, which callers treat as an empty list. The length is
				// capped by the remaining bytes / 4, so at most 5120 values are read from the
				// 20480-byte block.
				if (reader.ReadByte() != 8 || length < 0 || length > (stream.Length - stream.Position) / 4) return null;
				int[] values = new int[length];
				for (int i = 0; i < length; i++)
				{
					values[i] = reader.ReadInt32();
				}
				return values;
			}
		}
	}
}
