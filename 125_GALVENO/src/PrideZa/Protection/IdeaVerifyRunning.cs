namespace PrideZa.Protection
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Threading;
	using System.Xml.Serialization;
	using Microsoft.Win32;
	using System.Security.Principal;

	using System.IO.MemoryMappedFiles;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;

	using CI.BasicTypes;
	using GALVENO.SteelServiceOne;
	using CI.DataModel;
	using CI.Common;
	using SyneLin.WsBasicTypes;
	using CI.SceneDrw2D;
	using CI.Geometry2D;
	using PrideZa.Protection.Nalpeiron;

	internal static class IdeaVerifyRunning
	{
		private const string IdeaVerifyRunningName = "IdeaVerifyRunning";
		private const string IdeaVerifyRunningMutexName = "IdeaVerifyRunningMutex";

		private const string IdeaLicDialogEvent = "IDEA_LIC_DIALOG_EVENT";

		private const string IdeaLicenceChangedMsg = "IdeaLicenceChanged";

		private static MemoryMappedFile memoryMappedFile;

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
		/// Adds this process id to the per-user shared list and registers its removal when the WPF
		/// application exits. Every access to the shared block takes the same per-user named mutex,
		/// so the read, modify and write steps never interleave between instances.
		/// </summary>
		internal static void WriteAppToList()
		{
			bool flag;
			// The user SID in the mutex and mapping names keeps instances of different Windows
			// users on the same machine apart.
			Mutex mutex = new Mutex(false, IdeaVerifyRunning.GetIdeaVerifyRunningMutexName(), out flag);
			mutex.WaitOne();

			if (memoryMappedFile == null)
			{
				// The 20480-byte view is opened once per process and kept in the static field. The
				// mapping stays alive as long as at least one instance holds it open.
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(IdeaVerifyRunning.GetIdeaVerifyRunningName(), 20480);
			}
			var stream = memoryMappedFile.CreateViewStream();

			BinaryFormatter formatter = CreateFormatter();

			object obj = null;

			// A block that is all zero bytes was never written, so it reads as an empty list and
			// is not passed to the deserializer.
			if (!IsEmptyStream(stream))
			{
				try
				{
					// Data that cannot be read as an int array is treated as an empty list, and
					// the next write replaces it.
					obj = formatter.Deserialize(stream);
				}
				catch { }
			}

			int[] lValue = obj == null ? [] : (int[])obj;

			List<int> list = new List<int>(lValue);

			// Slot 0 is reserved for the next-check time, so process ids always start at index 1.
			if (list.Count == 0)
			{
				list.Add(0); // There is 0 on first place which holds date and time of next licence check
			}

			list.Add(Process.GetCurrentProcess().Id);

			lValue = list.ToArray();
			stream.Seek(0, SeekOrigin.Begin);
			// The whole view is zeroed before serializing so that bytes from a longer earlier
			// payload cannot remain after the shorter new one.
			stream.Write(new byte[20480], 0, (int)stream.Length - 1);
			stream.Seek(0, SeekOrigin.Begin);
			formatter.Serialize(stream, lValue);
			stream.Flush();

			stream.Dispose();
			mutex.ReleaseMutex();

			// Removal happens only on a normal application exit, through the Exit event.
			System.Windows.Application.Current.Exit += (sender,args) =>
			{
				RemoveAppFromList();
				return;

			};

		}

		/// <summary>
		/// Removes only the first occurrence of this process id. Slot 0 is left alone because an
		/// unrelated id is not matched. If nothing can be read, nothing is written back.
		/// </summary>
		internal static void RemoveAppFromList()
		{
			bool flag;
			Mutex mutex = new Mutex(false, IdeaVerifyRunning.GetIdeaVerifyRunningMutexName(), out flag);
			mutex.WaitOne();

			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(IdeaVerifyRunning.GetIdeaVerifyRunningName(), 20480);
			}
			var stream = memoryMappedFile.CreateViewStream();

			BinaryFormatter formatter = CreateFormatter();

			object obj = null;

			if (!IsEmptyStream(stream))
			{
				try
				{
					obj = formatter.Deserialize(stream);
				}
				catch { }
			}

			if (obj != null)
			{
				int[] iValue = (int[])obj;
				List<int> iList = new List<int>(iValue);
				iList.Remove(Process.GetCurrentProcess().Id);
				iValue = iList.ToArray();

				stream.Seek(0, SeekOrigin.Begin);
				stream.Write(new byte[20480], 0, (int)stream.Length - 1);
				stream.Seek(0, SeekOrigin.Begin);
				formatter.Serialize(stream, iValue);
				stream.Flush();
			}

			stream.Dispose();
			mutex.ReleaseMutex();
		}

		/// <summary>
		/// Sign-out is allowed only when the status passes its checks and no more than
		/// maxNumberOfApp instances are listed. The mutex is held across the count and the status
		/// calls, so two instances cannot both decide from the same count.
		/// </summary>
		internal static bool TryToSignOut(int maxNumberOfApp, ref ProcessType status)
		{
			bool signOut = false;

			if (status != null && status.ss() && !status.so())
			{
				bool flag;
				Mutex mutex = new Mutex(false, IdeaVerifyRunning.GetIdeaVerifyRunningMutexName(), out flag);
				mutex.WaitOne();

				if (memoryMappedFile == null)
				{
					memoryMappedFile = MemoryMappedFile.CreateOrOpen(IdeaVerifyRunning.GetIdeaVerifyRunningName(), 20480);
				}
				var accessor = memoryMappedFile.CreateViewStream();

				BinaryFormatter formatter = CreateFormatter();

				object obj = null;

				if (!IsEmptyStream(accessor))
				{
					try
					{
						obj = formatter.Deserialize(accessor);
					}
					catch { }
				}

				int[] lValue = obj == null ? [] : (int[])obj;
				List<int> list = new(lValue);

				// The count leaves out slot 0. For [t, 1200, 3400], the result is 2. An empty list
				// gives -1, which still passes a limit of 0 or more.
				int nrOfApps = list.Count - 1;
				accessor.Dispose();

				if (nrOfApps <= maxNumberOfApp)
				{
					status.PublishDirectory();
					status.DisposeTextFile();

					signOut = true;
				}

				mutex.ReleaseMutex();
			}

			return signOut;
		}

		// returns Date and Time of next licence check
		internal static DateTime GetNextLicenceCheck()
		{
			DateTime instance = DateTime.Now;

			bool flag;
			Mutex mutex = new Mutex(false, IdeaVerifyRunning.GetIdeaVerifyRunningMutexName(), out flag);
			mutex.WaitOne();

			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(IdeaVerifyRunning.GetIdeaVerifyRunningName(), 20480);
			}
			var stream = memoryMappedFile.CreateViewStream();

			BinaryFormatter formatter = CreateFormatter();

			object obj = null;

			if (!IsEmptyStream(stream))
			{
				try
				{
					obj = formatter.Deserialize(stream);
				}
				catch { }
			}

			int[] list = obj == null ? [] : (int[])obj;

			List<int> lValue = new List<int>(list);

			if (lValue.Count > 0)
			{
				long value = lValue[0];
				// Multiplying by 10,000,000 converts seconds to DateTime ticks (100 ns each). The
				// multiply is done in long to avoid int overflow.
				value *= 10000000;
				DateTime offset = new DateTime(2000, 1, 1);
				instance = new DateTime(offset.Ticks + value);
			}

			stream.Dispose();
			mutex.ReleaseMutex();

			return instance;
		} 

		// Set Date and Time of next licence check
		internal static void SetNextLicenceCheck(DateTime dt)
		{
			bool flag;
			Mutex mutex = new Mutex(false, IdeaVerifyRunning.GetIdeaVerifyRunningMutexName(), out flag);
			mutex.WaitOne();

			if (memoryMappedFile == null)
			{
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(IdeaVerifyRunning.GetIdeaVerifyRunningName(), 20480);
			}
			var stream = memoryMappedFile.CreateViewStream();

			BinaryFormatter formatter = CreateFormatter();

			object obj = null;

			if (!IsEmptyStream(stream))
			{
				try
				{
					obj = formatter.Deserialize(stream);
				}
				catch { }
			}

			int[] list = obj == null ? [] : (int[])obj;
			DateTime offset = new DateTime(2000, 1, 1);

			long value = dt.Ticks - offset.Ticks;
			value /= 10000000;

			List<int> lValue = new List<int>(list);

			if (lValue.Count > 0)
			{
				lValue[0] = (int)value;
			}
			else
            {
				lValue.Add((int)value);
            }

			list = lValue.ToArray();
			stream.Seek(0, SeekOrigin.Begin);
			stream.Write(new byte[20480], 0, (int)stream.Length - 1);
			stream.Seek(0, SeekOrigin.Begin);
			formatter.Serialize(stream, list);
			stream.Flush();

			stream.Dispose();
			mutex.ReleaseMutex();
		}

		/// <summary>
		/// Scans from the current position to the end and puts the position back either way. The
		/// caller then deserializes from the same start.
		/// </summary>
		private static bool IsEmptyStream(Stream stream)
		{
			// We must store actual position and return at end
			long oldPosition = stream.Position;
			int b = stream.ReadByte();
			while (b != -1)
			{
				if (b != 0)
				{
					stream.Seek(oldPosition, SeekOrigin.Begin);
					return false;
				}

				b = stream.ReadByte();
			}

			stream.Seek(oldPosition, SeekOrigin.Begin);
			return true;
		}

		// The shared list only ever holds an array of integers
		private static BinaryFormatter CreateFormatter()
		{
			return new BinaryFormatter { Binder = new IntArrayBinder() };
		}

		private sealed class IntArrayBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(int[]).FullName)
				{
					return typeof(int[]);
				}

				throw new SerializationException("Unexpected type in shared list: " + typeName);
			}
		}
	}
}
