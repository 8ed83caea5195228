/*
 * Keeps a per-user list of running instances in a named shared memory block, guarded by a named
 * mutex, so every process of the same Windows user sees one list. The block holds an int array
 * serialized with BinaryFormatter. Slot 0 is the next licence check time, in seconds since
 * 2000-01-01, and the remaining slots are process IDs. Each method locks the mutex, reads the
 * array, optionally rewrites it and then releases the mutex, so reads and writes from different
 * processes never interleave.
 */
using SyneLin.LTools;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Threading;
using System.Windows;

namespace PrideZa.Protection
{
	internal static class IdeaVerifyRunning
	{

		const string IdeaVerifyRunningName = "IdeaVerifyRunning";

		const string IdeaVerifyRunningMutexName = "IdeaVerifyRunningMutex";

		const string IdeaLicDialogEvent = "IDEA_LIC_DIALOG_EVENT";

		const string IdeaLicenceChangedMsg = "IdeaLicenceChanged";


		private static MemoryMappedFile memoryMappedFile;

		/// <summary>
		/// Returns the SID of the current Windows account. It is appended to every shared object
		/// name so different users on one machine get separate lists, events and messages.
		/// </summary>
		internal static string CurrentUser()
		{
			var user = WindowsIdentity.GetCurrent().User.Value;
			return user;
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
			// The mutex is created without initial ownership, so the first process to reach
			// WaitOne holds it and others block until ReleaseMutex.
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out bool mutCreated);
			mutex.WaitOne();

			
			// The mapping is opened once per process and cached. CreateOrOpen lets the first
			// instance create the 20480-byte block and later instances attach to it.
			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480);
			}
			
			
			var stream = memoryMappedFile.CreateViewStream();
			var formatter = new BinaryFormatter { Binder = new IntArrayBinder() };

			object obj = null;
			// A freshly created block is all zeros and cannot be deserialized, so it is treated as
			// an empty list. A failed or rejected deserialization also leaves obj null and resets
			// the list.
			if (!IsEmptyStream(stream))
			{
				try
				{
					obj = formatter.Deserialize(stream);
				}
				catch
				{
				}
			}

			int[] processList;
			if (obj == null)
			{
				processList = new int[] { };
			}
			else
			{
				processList = (int[])obj;
			}

			var list = new List<int>(processList);
			// Reserves slot 0 for the licence check time before the first process ID is added. For
			// example, an empty block becomes [0, pid], and the next instance makes it [0, pid,
			// pid2].
			if (list.Count == 0)
			{
				list.Add(0);
			}
			list.Add(System.Diagnostics.Process.GetCurrentProcess().Id);

			processList = list.ToArray();

			stream.Seek(0, SeekOrigin.Begin);
			// Zeroes the view before writing, so a shorter array leaves no stale bytes behind and
			// an all-zero block keeps meaning "empty".
			stream.Write(new byte[20480], 0, (int)(stream.Length - 1));
			stream.Seek(0, SeekOrigin.Begin);
			formatter.Serialize(stream, processList);

			stream.Flush();

			stream.Dispose();

			mutex.ReleaseMutex();

			// The process removes its own ID on normal application exit. Each call adds another
			// handler and another copy of the ID.
			Application.Current.Exit += (object sender, ExitEventArgs args) => { RemoveAppFromList(); };
		}

		internal static void RemoveAppFromList()
		{
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out bool created);
			mutex.WaitOne();

			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480);
			}
			var stream = memoryMappedFile.CreateViewStream();
			var formatter = new BinaryFormatter { Binder = new IntArrayBinder() };

			object obj = null;
			if (!IsEmptyStream(stream))
			{
				try
				{
					obj = formatter.Deserialize(stream);
				}
				catch
				{
				}
			}

			if (obj != null)
			{
				int[] processList = (int[])obj;
				var list = new List<int>(processList);

				// List.Remove drops only the first matching entry. If the block was empty or
				// unreadable, nothing is written back.
				list.Remove(System.Diagnostics.Process.GetCurrentProcess().Id);
				processList = list.ToArray();

				stream.Seek(0, SeekOrigin.Begin);
				stream.Write(new byte[20480], 0, (int)(stream.Length - 1));
				stream.Seek(0, SeekOrigin.Begin);
				formatter.Serialize(stream, processList);

				stream.Flush();

			}

			stream.Dispose();

			mutex.ReleaseMutex();
		}

		/// <summary>
		/// Signs out only when the user is signed in without "keep me signed in" and the number of
		/// listed processes is at most maxNumberOfApp. Returns true only in that case.
		/// </summary>
		internal static bool TryToSignOut(int maxNumberOfApp, ref ModuleStatus status)
		{
			bool signOutFromAdvance2 = false;
			if (status != null)
			{
				if (status.IsAuthenticationSignIn())
				{
					if (!status.IsKeepMeSignedEnabled())
					{
						Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out bool created);
						mutex.WaitOne();


						if (memoryMappedFile == null)
						{
							memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480);
						}
						var stream = memoryMappedFile.CreateViewStream();
						var formatter = new BinaryFormatter { Binder = new IntArrayBinder() };

						object obj = null;
						if (!IsEmptyStream(stream))
						{
							try
							{
								obj = formatter.Deserialize(stream);
							}
							catch
							{
							}
						}


						int[] processList;
						if (obj == null)
						{
							processList = new int[] { };
						}
						else
						{
							processList = (int[])obj;
						}

						var list = new List<int>(processList);
						// Subtracts the slot-0 timestamp. With [t, 1200, 1300], count is 2, so a
						// limit of 1 keeps the session and a limit of 2 signs out.
						int count = list.Count - 1;
						stream.Dispose();

						if (count <= maxNumberOfApp)
						{
							status.ReturnLicense();
							status.SetAuthenticationSignOut();

							signOutFromAdvance2 = true;
						}


						mutex.ReleaseMutex();

					}
				}
			}

			return signOutFromAdvance2;
		}

		/// <summary>
		/// Returns the current time when no list exists. A slot 0 still at its placeholder 0 yields
		/// 2000-01-01, which is already in the past.
		/// </summary>
		internal static DateTime GetNextLicenceCheck()
		{
			DateTime dateTime = DateTime.Now;

			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out bool created);
			mutex.WaitOne();


			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480);
			}
			var stream = memoryMappedFile.CreateViewStream();
			var formatter = new BinaryFormatter { Binder = new IntArrayBinder() };

			object obj = null;
			if (!IsEmptyStream(stream))
			{
				try
				{
					obj = formatter.Deserialize(stream);
				}
				catch
				{
				}
			}


			int[] processList;
			if (obj == null)
			{
				processList = new int[] { };
			}
			else
			{
				processList = (int[])obj;
			}

			var list = new List<int>(processList);
			if (list.Count > 0)
			{ 
				long ticks = list[0];
				// Slot 0 holds whole seconds, and DateTime ticks are 100 ns, hence the factor of
				// 10,000,000. For example, 86400 becomes 2000-01-02.
				ticks *= 10000000;
				var year2000 = new DateTime(2000, 1, 1);
				dateTime = new DateTime(year2000.Ticks + ticks);
			}
			stream.Dispose();

			mutex.ReleaseMutex();

			return dateTime;
		}

		internal static void SetNextLicenceCheck(DateTime dt)
		{
			Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out bool created);
			mutex.WaitOne();


			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480);
			}
			var stream = memoryMappedFile.CreateViewStream();

			var formatter = new BinaryFormatter { Binder = new IntArrayBinder() };

			object obj = null;
			if (!IsEmptyStream(stream))
			{
				try
				{
					obj = formatter.Deserialize(stream);
				}
				catch
				{

				}
			}

			int[] processList;
			if (obj == null)
			{
				processList = new int[] { };
			}
			else
			{
				processList = (int[])obj;
			}

			DateTime year2000 = new DateTime(2000, 1, 1);
			// Stores whole seconds since 2000-01-01, truncating any fraction, so a later read
			// rounds down to the second.
			long ticks = (dt.Ticks - year2000.Ticks) / 10000000;
			var list = new List<int>(processList);
			// Writing to an empty list creates slot 0 only. The next WriteAppToList then appends
			// its ID after it instead of inserting a 0 placeholder.
			if(list.Count > 0)
				list[0] = (int)ticks;
			else
				list.Add((int)ticks);
			processList = list.ToArray();

			stream.Seek(0, SeekOrigin.Begin);
			stream.Write(new byte[20480], 0, (int)(stream.Length - 1));
			stream.Seek(0, SeekOrigin.Begin);
			formatter.Serialize(stream, processList);

			stream.Flush();

			stream.Dispose();

			mutex.ReleaseMutex();
		}

		/// <summary>
		/// Scans from the current position to the end for any nonzero byte, then seeks back to the
		/// start position, so the caller's deserialization begins where the scan did.
		/// </summary>
		private static bool IsEmptyStream(Stream stream)
		{
			var startPosition = stream.Position;

			for (int p = stream.ReadByte(); p != -1; p = stream.ReadByte())
			{
				if (p != 0)
				{
					stream.Seek(startPosition, SeekOrigin.Begin);
					return false;
				}
			}

			stream.Seek(startPosition, SeekOrigin.Begin);
			return true;
		}

		/// <summary>
		/// Restricts deserialization to int[] only. Any other type throws, and callers catch that
		/// and treat the block as empty.
		/// </summary>
		private sealed class IntArrayBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(int[]).FullName)
				{
					return typeof(int[]);
				}
				throw new SerializationException("Unexpected type in the shared process list: " + typeName);
			}
		}
	}
}
