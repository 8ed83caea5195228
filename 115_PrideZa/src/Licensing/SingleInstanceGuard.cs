/*
 * Runs work one caller at a time through a named mutex, separately for each user and suffix. Under
 * that lock it keeps a list of process ids in a shared memory block for the current user.
 * RunSingleInstanceAsync opens or reuses the block and reads the stored int array through a binder
 * that accepts only int arrays. It then drops ids of processes that no longer run, passes the list
 * to the caller's handler, and writes back whatever the handler returns. The mapping lives in a
 * static field for the rest of the process.
 */
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.MemoryMappedFiles;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;

namespace Licensing
{
	internal class SingleInstanceGuard
	{
		/// <summary>
		/// Global prefix for all communication files.
		/// </summary>
		private const string MemoryFilesPrefix = "MemoryMappedFileBaseCommunication_v23.0.0";

		/// <summary>
		/// System wide mutex to make sure just one running instance is used.
		/// </summary>
		private const string VerifyMutexId = "IdeaVerifyRunningMutex_v23.0.0";

		private const string RestartInstancesEventId = "IdeaLicenceChanged_v23.0.0";

		private static readonly IIdeaLogger _logger = Logger.CreateLogger(nameof(SingleInstanceGuard), LoggerCreationOptions.SuppressSensitiveData);

		/// <summary>
		/// Output default size of shared memory buffer.
		/// </summary>
		private static readonly long BufferSize = 20480;

		/// <summary>
		/// Created on the first callback run and never disposed here, so later calls in this
		/// process reuse the same mapping.
		/// </summary>
		private static MemoryMappedFile MmpFileOut = null;

		/// <summary>
		/// The current Windows user's security identifier as a string, appended to names so each
		/// user gets their own mutex and memory block.
		/// </summary>
		internal static string GetUserKey()
		{
			return WindowsIdentity.GetCurrent().User.Value;
		}

		internal static string GetSharedMemoryName()
		{
			return $"Local\\\\{MemoryFilesPrefix}\\output_{GetUserKey()}";
		}

		internal static string GetMutexName()
		{
			return $"Local\\\\{VerifyMutexId}_{GetUserKey()}";
		}

		public static Task RunSingleInstance(string mutexSuffix, Func<Task> callback, bool waitForRelease = true)
		{
			// With suffix "PrintLic" this gives VerifyMutexId, then "_PrintLic_", then the SID.
			string mutexName = $"{VerifyMutexId}_{mutexSuffix}_{GetUserKey()}";

			_logger.Debug($"Waiting for Task with time out:{mutexName}.");

			// available to other processes
			Mutex mutex = new Mutex(false, mutexName, out bool createdNew);

			// Tracks ownership so the finally block releases only a mutex this thread holds, since
			// ReleaseMutex without ownership throws.
			bool hasHandle = false;
			try
			{
				// When waitForRelease is false the callback runs without taking the mutex at all.
				if (waitForRelease)
				{
					_logger.Info($"Waiting for single TASK instance, mutex {(createdNew ? "created" : "opened")}, suffix: {mutexSuffix}.");
					try
					{
						mutex.WaitOne();
						hasHandle = true;
					}
					catch (AbandonedMutexException)
					{
						// The previous owner ended without releasing, but the wait still grants
						// ownership to this thread, so the handle is kept.
						_logger.Info($"Task mutex {mutexSuffix} was abandoned.");

						hasHandle = true;
					}
				}

				// Blocks this thread until the callback and all its awaited steps finish, so the
				// thread-affine mutex is released on the same thread that acquired it. Callback
				// exceptions surface as AggregateException.
				Task.Run(async () => await callback()).Wait();
			}
			finally
			{
				if (hasHandle)
				{
					_logger.Info($"Task releasing mutex {mutexSuffix}.");

					mutex.ReleaseMutex();
				}

				mutex.Dispose();
			}

			// All work is already done synchronously, so a completed task is returned.
			return Task.CompletedTask;
		}

		public static async Task RunSingleInstanceAsync(LoadedProcessesHandler loader, bool waitForRelease)
		{
			_logger.Debug("Update of loaded processes started.");

			await RunSingleInstance("PrintLic", async () =>
			{
				string memoryName = GetSharedMemoryName();
				if (MmpFileOut == null)
				{
					_logger.Info($"Opened memory mapped name:{memoryName}.");
					MmpFileOut = MemoryMappedFile.CreateOrOpen(memoryName, BufferSize);
				}
				else
				{
					_logger.Debug($"Memory mapped file {memoryName} is already opened.");
				}

				_logger.Info($"MemoryMappedViewStream.CreateViewStream");
				using (MemoryMappedViewStream mViewStream = MmpFileOut.CreateViewStream())
				{
					_logger.Debug($"Read streams length: {mViewStream.Length}");
					BinaryFormatter bf = new BinaryFormatter();
					bf.Binder = new ProcessIdsBinder();

					object obj = null;
					// A fresh mapping is all zero bytes, so deserialization is tried only when
					// some nonzero byte exists.
					if (!IsStreamEmpty(mViewStream))
					{
						try
						{
							_logger.Info($"Read values");
							obj = bf.Deserialize(mViewStream);
						}
						catch (Exception ex)
						{
							_logger.Exception("Deserialize memory mapped view stream failed.", ex);
						}
					}

					// Empty or unreadable content yields an empty starting list.
					if (obj == null)
					{
						_logger.Debug($"obj == null");
						obj = new int[] { };
					}
					else
					{
						// The binder admits only int arrays, so this cast cannot fail on
						// successfully deserialized data.
						int[] lastProcesses = (int[])obj;
						_logger.Info($"obj [{lastProcesses.Length}]: {string.Join(",", lastProcesses)}");
					}

					List<int> loadedProcessesList = new List<int>((int[])obj);

					RemoveRunningProcesses(ref loadedProcessesList);

					_logger.Debug($"obj after remove: {loadedProcessesList.Count}");

					List<int> updatedToSkip = await loader(loadedProcessesList);

					_logger.Debug($"Task updatedProcess returns [{(updatedToSkip != null ? updatedToSkip.Count.ToString() : "null")}].");

					// A null result leaves the stored content untouched.
					if (updatedToSkip != null)
					{
						_logger.Info($"Task writeToMemStream [{updatedToSkip.Count}]: {string.Join(",", updatedToSkip)}.");

						int[] updatedToWrite = updatedToSkip.ToArray();
						_logger.Debug($"Task writeToMemStream mViewStream.Length: {mViewStream.Length}, buffer size: {BufferSize}");

						mViewStream.Seek(0, System.IO.SeekOrigin.Begin);

						//Write memory buffer
						byte[] bytes = new byte[BufferSize];
						// Zeroes the view first so bytes from a longer earlier payload do not
						// linger after the new one.
						mViewStream.Write(bytes, 0, (int)mViewStream.Length);

						_logger.Info($"Task writeToMemStream buffer cleared.");

						mViewStream.Seek(0, System.IO.SeekOrigin.Begin);

						bf.Serialize(mViewStream, updatedToWrite);

						_logger.Info($"Task writeToMemStream mViewStream.Position: {mViewStream.Position}");

						mViewStream.Close();
					}
				}
			}, waitForRelease);

			_logger.Debug("Update of loaded processes finished.");
		}

		/// <summary>
		/// Process.GetProcessById throws when no process has the id, and such ids are collected and
		/// then removed.
		/// </summary>
		private static void RemoveRunningProcesses(ref List<int> loadedProcessesList)
		{
			int thisPid = Process.GetCurrentProcess().Id;

			List<int> procsToRemove = new List<int>();
			// The first stored id is always kept and never tested.
			bool first = true;
			foreach (int id in loadedProcessesList)
			{
				if (first)
				{
					first = false;
					continue;
				}

				// The current process's id is kept without testing.
				if (id != thisPid)
				{
					try
					{
						_logger.Debug($"{nameof(RemoveRunningProcesses)} testing {id}");
						using (var process = Process.GetProcessById(id))
						{
						}
					}
					catch (Exception ex)
					{
						_logger.Exception(nameof(RemoveRunningProcesses), ex);
						_logger.Info($"{nameof(RemoveRunningProcesses)}: process {id} is not running");
						procsToRemove.Add(id);
					}
				}
			}

			// Removal happens after enumeration because a List cannot change while being
			// enumerated. For example, [5, 7, 9] with 9 gone becomes [5, 7].
			foreach (var id in procsToRemove)
			{
				_logger.Info($"{nameof(RemoveRunningProcesses)}: removing {id}");
				loadedProcessesList.Remove(id);
			}
		}

		/// <summary>
		/// Checks whether the rest of the stream holds only zero bytes.
		/// </summary>
		/// <param name="stream">stream to check.</param>
		/// <remarks>
		/// The stream position is restored to where it was before the check.
		/// </remarks>
		private static bool IsStreamEmpty(System.IO.Stream stream)
		{
			long startOffset = stream.Position;

			int b = stream.ReadByte();
			// For a 20480-byte block of zeros, all bytes are read before returning true.
			while (b != -1)
			{
				if (b != 0)
				{
					_logger.Debug("read value: " + b + " position after read: " + (stream.Position - startOffset));
					stream.Seek(startOffset, System.IO.SeekOrigin.Begin);
					return false;
				}

				b = stream.ReadByte();
			}

			_logger.Debug("End position: " + (stream.Position - startOffset));
			stream.Seek(startOffset, System.IO.SeekOrigin.Begin);
			return true;
		}

		/// <summary>
		/// Any type other than int[] throws. The caller's catch logs it, and the list then starts
		/// empty.
		/// </summary>
		private sealed class ProcessIdsBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(int[]).FullName)
				{
					return typeof(int[]);
				}

				throw new SerializationException($"Unexpected type {typeName} in shared memory.");
			}
		}

		/// <summary>
		/// Receives the pruned id list and returns the list to store, or null to keep the stored
		/// data.
		/// </summary>
		internal delegate Task<List<int>> LoadedProcessesHandler(List<int> loadedProcessesList);
	}
}
