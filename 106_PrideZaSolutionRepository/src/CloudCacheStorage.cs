/*
 * Maps cache file names to paths inside one folder and returns an open storage file for each name.
 */
using PrideZa.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.SolutionRepository
{
	public class CloudCacheStorage : ICloudCacheStorage
	{
		static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("cb.cache.storage");
		string cacheFolderPath;

		/// <summary>
		/// Creates the folder up front when it is missing, so later file opens find it in place.
		/// </summary>
		public CloudCacheStorage(string cacheFolderPath)
		{
			ideaLogger.LogDebug("Initializing Connection Browser cache storage to '" + cacheFolderPath + "'.");
			this.cacheFolderPath = cacheFolderPath;
			if (!Directory.Exists(cacheFolderPath))
			{
				ideaLogger.LogDebug("Creating directory '" + cacheFolderPath + "'...");
				Directory.CreateDirectory(cacheFolderPath);
			}
		}

		public async Task<ICloudCacheStorageFile> OpenFileStorageAsync(string fileName, CancellationToken cancellationToken)
		{
			// The file is built on a thread-pool thread because its constructor opens the stream;
			// the cancellation token is not passed on.
			return await Task.Run<ICloudCacheStorageFile>(() =>
			{
                string cacheFilePath = Path.Combine(this.cacheFolderPath, fileName);
				ideaLogger.LogTrace("Openning exclusive file storage '" + cacheFilePath + "'...");
				return new CloudCacheStorageFile(cacheFilePath);
            });
		}
	}
}
