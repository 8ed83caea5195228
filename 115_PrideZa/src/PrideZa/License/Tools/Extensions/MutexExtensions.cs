using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace PrideZa.License.Tools.Extensions
{
	/// <summary>
	/// Runs licensing work under a named mutex that all the user's programs share. A mutex belongs
	/// to the thread that takes it, so the work runs to its end on one thread of its own.
	/// </summary>
	public static class MutexExtensions
	{
		/// <summary>
		/// Runs the action under the mutex; without useLock it runs unguarded.
		/// </summary>
		public static Task ExecuteWithMutexAsync(string mutexName, Func<Task> action, bool useLock)
		{
			if (!useLock)
			{
				return action();
			}

			return Task.Factory.StartNew(() =>
			{
				using (var mutex = new Mutex(false, mutexName))
				{
					try
					{
						mutex.WaitOne();
					}
					catch (AbandonedMutexException)
					{
						// A program that ended while holding the mutex hands it over to this one.
					}

					try
					{
						action().GetAwaiter().GetResult();
					}
					finally
					{
						mutex.ReleaseMutex();
					}
				}
			}, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
		}

		/// <summary>
		/// Reads the value that the programs share under the mutex's name, hands it to the action
		/// and keeps what the action returns, all under the mutex.
		/// </summary>
		public static Task ExecuteWithMutexAsync<T>(string mutexName, Func<T, Task<T>> action, bool useLock) where T : new()
		{
			return ExecuteWithMutexAsync(mutexName, async () =>
			{
				string path = SharedDataPath(mutexName);
				T value = File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) ?? new T() : new T();
				T result = await action(value);
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllText(path, JsonConvert.SerializeObject(result));
			}, useLock);
		}

		private static string SharedDataPath(string mutexName)
		{
			string name = mutexName.Substring(mutexName.LastIndexOf('\\') + 1);
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrideZa", "License", name + ".json");
		}
	}
}
