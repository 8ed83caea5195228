/*
 * Serves three kinds of cloud data as raw bytes through a file cache: the design set list in
 * data-sets.json, the items of each design set in design-items_{id}.json, and each picture in
 * picture_{id}.png. The Cached methods return the stored file when it is non-empty and download
 * only when it is not, while the Updated methods always download. Every download is written into
 * the same open storage file before it is returned, so the next cached call finds it. Each method
 * opens its file in a using block, so the file stays open from the emptiness check through the
 * read or store and is disposed afterwards.
 */
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.SolutionRepository
{
	public class CloudCache : ICloudCache
	{
		static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("cb.cache");

		/// <summary>
		/// Opens cache files by name; each file opened here is disposed by the method that opened
		/// it.
		/// </summary>
		ICloudCacheStorage cloudCacheStorage;
		/// <summary>
		/// Downloads the raw set, item and picture bytes on a cache miss or a refresh.
		/// </summary>
		IConnectionBrowserCloudClient connectionBrowserCloudClient;

		public CloudCache(
			ICloudCacheStorage cloudCacheStorage,
			IConnectionBrowserCloudClient connectionBrowserCloudClient)
		{
			this.cloudCacheStorage = cloudCacheStorage;
			this.connectionBrowserCloudClient = connectionBrowserCloudClient;
		}

		public async Task<byte[]> GetCachedDesignSetsAsync(CancellationToken cancellationToken)
		{
			ideaLogger.LogTrace("Opening file in the file storage with data-set...");
			using (ICloudCacheStorageFile fileStorage = await this.cloudCacheStorage.OpenFileStorageAsync("data-sets.json", cancellationToken))
			{
				// A zero-length file counts as a miss, which covers a file that the open call has
				// just created.
				if (!fileStorage.IsEmpty())
				{
					try
					{
						ideaLogger.LogDebug("Loading cached content for data-set...");
						byte[] buffer = await fileStorage.ReadDataAsync();
						ideaLogger.LogTrace($"Successfully loaded {buffer.Length} bytes.");
						return buffer;
					}
					catch (Exception ex)
					{
						ideaLogger.LogInformation("Loading of the cached data sets failed", ex);
					}
				}

				// Reached on an empty file or a failed read; download and store errors are not
				// caught here and reach the caller.
				return await this.DownloadAndStoreDesignSetsAsync(fileStorage, cancellationToken);
			}
		}

		/// <summary>
		/// Ignores whatever the cache holds and refreshes the file from the cloud every time.
		/// </summary>
		public async Task<byte[]> GetUpdatedDesignSetsAsync(CancellationToken cancellationToken)
		{
			ideaLogger.LogTrace("Opening file in the file storage with data-set...");
			using (ICloudCacheStorageFile cacheStorageFile = await this.cloudCacheStorage.OpenFileStorageAsync("data-sets.json", cancellationToken))
			{
				return await this.DownloadAndStoreDesignSetsAsync(cacheStorageFile, cancellationToken);
			}
		}

		/// <summary>
		/// Shared by both design set getters and needs an already open file; the bytes are stored
		/// before they are returned, so the cache holds exactly what the caller receives.
		/// </summary>
		private async Task<byte[]> DownloadAndStoreDesignSetsAsync(ICloudCacheStorageFile cacheStorageFile, CancellationToken cancellationToken)
		{
			ideaLogger.LogDebug("Downloading the list of data sets from cloud...");
			byte[] updatedSets = await this.connectionBrowserCloudClient.GetDesignSetsAsync(cancellationToken);
			ideaLogger.LogTrace($"Downloaded {updatedSets.Length} bytes of data sets data. Storing into the cache...");
			await cacheStorageFile.StoreDataAsync(updatedSets);
			return updatedSets;
		}

		public async Task<byte[]> GetCachedDesignItemsAsync(Guid designSetId, CancellationToken cancellationToken)
		{
			ideaLogger.LogTrace("Loading design items for design set id '{ConBrowser_DesignSetId}' from cache...", designSetId);
			ideaLogger.LogTrace($"Opennig cache file design-items_{designSetId}.json...");
			// One cache file per design set id, so each set is cached and refreshed on its own.
			using (ICloudCacheStorageFile cacheStorageFile = await this.cloudCacheStorage.OpenFileStorageAsync($"design-items_{designSetId}.json", cancellationToken))
			{
				if (!cacheStorageFile.IsEmpty())
				{
					try
					{
						ideaLogger.LogTrace("Loading cached content for design items...");
						byte[] cachedFileContent = await cacheStorageFile.ReadDataAsync();
						ideaLogger.LogTrace($"Successfully loaded {cachedFileContent.Length} bytes.");
						return cachedFileContent;
					}
					catch (Exception ex)
					{
						ideaLogger.LogInformation("Loading of the cached data sets failed", ex);
					}
				}

				return await this.DownloadDesignItemsAsync(cacheStorageFile, designSetId, cancellationToken);
			}
		}

		public async Task<byte[]> GetUpdatedDesignItemsAsync(Guid designSetId, CancellationToken cancellationToken)
		{
			ideaLogger.LogTrace($"Opennig cache file design-items_{designSetId}.json...");
			using (ICloudCacheStorageFile cacheStorageFile = await this.cloudCacheStorage.OpenFileStorageAsync($"design-items_{designSetId}.json", cancellationToken))
			{
				return await this.DownloadDesignItemsAsync(cacheStorageFile, designSetId, cancellationToken);
			}
		}

		private async Task<byte[]> DownloadDesignItemsAsync(ICloudCacheStorageFile cacheStorageFile, Guid designSetId, CancellationToken cancellationToken)
		{
			ideaLogger.LogDebug("Downloading the design items for design set id '{ConBrowser_DesignSetId}' from cloud...", designSetId);
			byte[] downloadedtemsData = await this.connectionBrowserCloudClient.GetDesignItemsAsync(designSetId, cancellationToken);
			ideaLogger.LogTrace($"Downloaded {downloadedtemsData.Length} bytes of data sets data. Storing into the cache...");
			await cacheStorageFile.StoreDataAsync(downloadedtemsData);
			return downloadedtemsData;
		}

		/// <summary>
		/// On a hit the handler reads the cached picture; on a miss the helper downloads and stores
		/// it and returns the downloaded bytes.
		/// </summary>
		public async Task<byte[]> GetCachedPictureAsync(Guid pictureId, CancellationToken cancellationToken)
		{
			byte[] buffer = await this.DownloadPictureWhenNeededAsync(
				pictureId,
				cancellationToken,
				async (cacheStorageFile) =>
				{
					ideaLogger.LogTrace($"Reading cached content for picture with id {pictureId}...");
					byte[] content = await cacheStorageFile.ReadDataAsync();
					ideaLogger.LogTrace($"Returning cached content for picture with id {pictureId} ({content.Length} bytes).");
					return content;
				});

			ideaLogger.LogDebug($"Returning content for picture with id {pictureId} ({buffer.Length} bytes).");
			return buffer;
		}

		public async Task PrefetchPictureToCacheAsync(Guid pictureId, CancellationToken cancellationToken)
		{
			await this.DownloadPictureWhenNeededAsync(
				pictureId,
				cancellationToken,
				(cacheStorageFile) => { return Task.FromResult<byte[]>(null); });
		}

		/// <summary>
		/// Unlike sets and items, the hit case is left to handleCachedPicture, there is no refresh
		/// path, and read errors are not caught, so a failing read reaches the caller instead of
		/// leading to a download. The result is the handler's value on a hit, which can be null, or
		/// the downloaded bytes on a miss.
		/// </summary>
		private async Task<byte[]> DownloadPictureWhenNeededAsync(
			Guid pictureId,
			CancellationToken cancellationToken,
			Func<ICloudCacheStorageFile, Task<byte[]>> handleCachedPicture)
		{
			ideaLogger.LogTrace($"Opening the cache file storage for picture with id: {pictureId}...");
			using (ICloudCacheStorageFile cacheStorageFile = await this.cloudCacheStorage.OpenFileStorageAsync($"picture_{pictureId}.png", cancellationToken))
			{
				if (!cacheStorageFile.IsEmpty())
				{
					ideaLogger.LogTrace($"Content of the picture with id {pictureId} is available in cache.");
					return await handleCachedPicture(cacheStorageFile);
				}
				else
				{
					ideaLogger.LogTrace($"Content of the picture with id {pictureId} is not cached, downloading from web service...");
					byte[] downloadedFileContent = await this.connectionBrowserCloudClient.GetDesignItemPictureAsync(pictureId, cancellationToken);
					ideaLogger.LogTrace($"Obtained {downloadedFileContent.Length} bytes for the picture, storing into the cache...");
					await cacheStorageFile.StoreDataAsync(downloadedFileContent);
					ideaLogger.LogTrace($"Returning downloaded content for picture with id {pictureId} ({downloadedFileContent.Length} bytes).");
					return downloadedFileContent;
				}
			}
		}
	}
}
