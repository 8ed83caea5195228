/*
 * Keeps one cache file open through an ExclusiveFileStream for its whole lifetime and offers an
 * emptiness check, raw byte read and store, and JSON load and save of design set lists. A
 * stopwatch times the open and then runs on until Dispose, so both the waiting time and the
 * holding time are logged.
 */
using PrideZa.Diagnostics;
using PrideZa.FileLocking;
using PrideZa.ConDesignProposer.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace PrideZa.SolutionRepository
{
	public class CloudCacheStorageFile : ICloudCacheStorageFile
	{
		static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("cb.cache.storage.file");
        static readonly JsonSerializer jsonSerializer = new JsonSerializer();

        private string cacheFilePath;
		private ExclusiveFileStream exclusiveFileStream;
		/// <summary>
		/// Resumed after the open without a reset, so the lock time logged in Dispose also includes
		/// the open time.
		/// </summary>
		private System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();

		private CloudCacheStorageFile()
		{
		}

		public CloudCacheStorageFile(string cacheFilePath)
		{
			this.cacheFilePath = cacheFilePath;
			this.stopwatch.Start();
			ideaLogger.LogTrace($"Openning the cache file storage '{cacheFilePath}'...");
			// OpenOrCreate creates a missing file with length zero, which IsEmpty then reports as
			// empty.
			this.exclusiveFileStream = new ExclusiveFileStream(cacheFilePath, FileMode.OpenOrCreate);
			this.stopwatch.Stop();
			var waitingTime = this.stopwatch.Elapsed;
			ideaLogger.LogTrace($"The cache file storage '{cacheFilePath}' successfully opened, waiting time {waitingTime.TotalMilliseconds} ms.");
			this.stopwatch.Start();

		}

		public void Dispose()
		{
			// The null check makes every Dispose call after the first do nothing.
			if (this.exclusiveFileStream != null)
			{
				this.stopwatch.Stop();
				var lockingDuration = this.stopwatch.Elapsed;
				ideaLogger.LogTrace($"Closing the cache file storage '{this.cacheFilePath}', lock time {lockingDuration.TotalMilliseconds} ms.");
				this.exclusiveFileStream.Dispose();
				this.exclusiveFileStream = null;
			}
		}

		public bool IsEmpty()
		{
			long size = this.exclusiveFileStream.Length;
			bool isEmpty = (size == 0);
			ideaLogger.LogTrace($"IsEmpty for cache file storage '{this.cacheFilePath}' returning {isEmpty} (file length is {size}).");
			return isEmpty;
		}

		public async Task<byte[]> ReadDataAsync()
		{
            long size = this.exclusiveFileStream.Length;
			ideaLogger.LogTrace($"Reading data from cache file storage '{this.cacheFilePath}' (file length is {size})...");
			// Reads from the stream's current position into a buffer sized to the whole file; a
			// zero-length file gives an empty array with no read.
			byte[] result = new byte[(int)size];
			if (size > 0)
			{
				await this.exclusiveFileStream.ReadAsync(result, 0, (int)size);
			}

			ideaLogger.LogTrace($"Returning {result.Length} bytes of data.");
			return result;
		}

		public async Task StoreDataAsync(byte[] data)
		{
			ideaLogger.LogDebug($"Storing {data.Length} bytes of data into cache file storage '{this.cacheFilePath}'.");
			// Writes at the current position and then cuts the file to the new length; from
			// position zero, storing 60 bytes over 100 old bytes leaves a 60-byte file with no old
			// tail.
			await this.exclusiveFileStream.WriteAsync(data, 0, data.Length);
			this.exclusiveFileStream.SetLength(data.Length);
		}

		public async Task<List<ConDesignSet>> ReadDesignSetsAsync()
		{
			ideaLogger.LogTrace($"Loading design sets from cache file storage '{this.cacheFilePath}'.");
			return await Task.Run(() =>
			{
				// Seeking to the start reads the whole file, whatever the stream position was.
				exclusiveFileStream.Seek(0, SeekOrigin.Begin);
				using (var streamReader = new StreamReader(this.exclusiveFileStream, System.Text.Encoding.UTF8))
				{
					var result = JsonConvert.DeserializeObject<List<ConDesignSet>>(streamReader.ReadToEnd());
                    ideaLogger.LogDebug($"Loaded {result.Count} design sets from cache file storage '{this.cacheFilePath}'.");
					return result;
				}
			});
		}

        public async Task StoreDesignSetsAsync(List<ConDesignSet> designSets)
        {
			ideaLogger.LogDebug($"Storing {designSets.Count} design sets into cache file storage '{this.cacheFilePath}'.");
            using (MemoryStream ms = new MemoryStream())
            {
				ideaLogger.LogTrace($"Serializing {designSets.Count} design sets into a memory stream...");
                // CloseOutput closes the StreamWriter and the memory stream when the writer is
                // disposed; Flush pushes the buffered text in first, and ToArray still returns the
                // bytes of a closed MemoryStream.
                using (JsonTextWriter writer = new JsonTextWriter(new StreamWriter(ms, Encoding.UTF8)) { CloseOutput = true })
				{
					jsonSerializer.Serialize(writer, designSets);
					writer.Flush();
				}
				await StoreDataAsync(ms.ToArray());
            }
        }
    }
}
