/*
 * Builds a snapshot of design sets and their items, either from cached files or by forcing a
 * refresh from the cloud. The set list is fetched and deserialized first, then one thread-pool
 * task per set fetches and deserializes that set's items, adds them to a shared list under a lock,
 * and starts picture prefetches that are not awaited. The snapshot is returned once all item tasks
 * finish, while prefetching may still be running. Pictures are then served on demand through the
 * same cache.
 */
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.SolutionRepository
{
	internal class CloudConDesignDataSource : IConDesignDataSource
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("cb.clouddatasource");

		private readonly ICloudCache cloudCache;

		public CloudConDesignDataSource(ICloudCache cloudCache)
		{
			this.cloudCache = cloudCache;
		}

		/// <summary>
		/// True always downloads sets and items; false uses the cache files and downloads only what
		/// is missing or unreadable. Neither path can be cancelled, because CancellationToken.None
		/// is passed.
		/// </summary>
		public async Task<IConDesignDataSnapshot> GetDataSnapshotAsync(bool refreshData)
		{
			if (refreshData)
			{
				ideaLogger.LogTrace("Creating data snapshot based on the cloud data...");
				return await this.UpdateCloudData(CancellationToken.None);
			}
			else
			{
				ideaLogger.LogTrace("Creating data snapshot based on the cached data...");
				return await this.LoadCachedData(CancellationToken.None);
			}
		}

		/// <summary>
		/// Goes through the cache, so a picture is downloaded and stored only on its first request.
		/// </summary>
		public async Task<byte[]> GetPictureAsync(Guid pictureId)
		{
			ideaLogger.LogTrace($"Getting the picture id {pictureId} content from cloud cache...");
			return await this.cloudCache.GetCachedPictureAsync(pictureId, CancellationToken.None);
		}

		private async Task<IConDesignDataSnapshot> LoadCachedData(CancellationToken cancellationToken)
		{
			ideaLogger.LogTrace("Getting data sets from the cache...");
			byte[] cachedSetsData = await this.cloudCache.GetCachedDesignSetsAsync(cancellationToken);
			ideaLogger.LogTrace($"Obtained {cachedSetsData.Length} data sets from the cache.");
            List<ConDesignSet> designSets = this.DeserializeJson<List<ConDesignSet>>(cachedSetsData);

            // The tasks run at the same time, so additions to the shared list are serialized by
            // this lock, and items end up grouped by set in completion order rather than set
            // order.
            object designItemsLock = new object();
            List<ConDesignItem> designItems = new List<ConDesignItem>();
			List<Task> designItemsTasks = new List<Task>();
			foreach (ConDesignSet designSet in designSets)
			{
				designItemsTasks.Add(Task.Run(async () =>
				{
					ideaLogger.LogTrace($"Getting data items for the data set id = '{designSet.Id}', name = '{designSet.Name}' from the cache...");
					byte[] cachedItemsData = await this.cloudCache.GetCachedDesignItemsAsync(designSet.Id, cancellationToken);
					List<ConDesignItem> dataSetDesignItems = this.DeserializeJson<List<ConDesignItem>>(cachedItemsData);
					ideaLogger.LogTrace($"Obtained {dataSetDesignItems.Count} data items for the data set id = '{designSet.Id}' from the cache.");
					lock (designItemsLock)
					{
						designItems.AddRange(dataSetDesignItems);
					}

					this.PrefetchPictures(dataSetDesignItems, cancellationToken);
				}));
			}

			// If any item task faults, awaiting WhenAll rethrows and no snapshot is built.
			await Task.WhenAll(designItemsTasks);
			ideaLogger.LogTrace($"Obtained total {designItems.Count} data items for all the data sets from the cache.");
			return new DataSnapshot(designSets, designItems);
		}

		/// <summary>
		/// Same flow as LoadCachedData, but every set and item file is refreshed from the cloud,
		/// overwriting the cache.
		/// </summary>
		private async Task<IConDesignDataSnapshot> UpdateCloudData(CancellationToken cancellationToken)
		{
			// Obtain new data from the cloud
			ideaLogger.LogDebug("Getting data sets from the cloud...");
			byte[] updatedSetsData = await this.cloudCache.GetUpdatedDesignSetsAsync(cancellationToken);
			ideaLogger.LogTrace($"Obtained {updatedSetsData.Length} data sets bytes from the cloud.");
            List<ConDesignSet> designSets = this.DeserializeJson<List<ConDesignSet>>(updatedSetsData);

            object designItemsLock = new object();
			List<ConDesignItem> designItems = new List<ConDesignItem>();
			List<Task> designItemsTasks = new List<Task>();
			foreach (ConDesignSet designSet in designSets)
			{
				designItemsTasks.Add(Task.Run(async () =>                 
				{
					ideaLogger.LogTrace($"Getting data items for the data set id = '{designSet.Id}', name = '{designSet.Name}' from the cloud...");
					byte[] updatedItemsData = await this.cloudCache.GetUpdatedDesignItemsAsync(designSet.Id, cancellationToken);
					List<ConDesignItem> dataSetDesignItems = this.DeserializeJson<List<ConDesignItem>>(updatedItemsData);
					ideaLogger.LogTrace($"Obtained {dataSetDesignItems.Count} data items for the data set id = '{designSet.Id}' from the cloud.");
					lock (designItemsLock)
					{
						designItems.AddRange(dataSetDesignItems);
					}

					this.PrefetchPictures(dataSetDesignItems, cancellationToken);
				}));
			}

			await Task.WhenAll(designItemsTasks);
			ideaLogger.LogTrace($"Obtained total {designItems.Count} data items for all the data sets from the cloud.");
			return new DataSnapshot(designSets, designItems);
		}

		/// <summary>
		/// Each item gets its own task that is not awaited and that downloads its picture, keyed by
		/// ConDesignItemId, only when it is not cached yet. Failures are caught and logged at debug
		/// level, so they neither stop other prefetches nor go unobserved.
		/// </summary>
		private void PrefetchPictures(List<ConDesignItem> dataSetDesignItems, CancellationToken cancellationToken)
		{
			foreach (ConDesignItem dataSetDesignItem in dataSetDesignItems)
			{
				Task.Run(async () =>
				{
					try
					{
						ideaLogger.LogDebug($"Prefetching picture '{dataSetDesignItem.ConDesignItemId}'...");
						await this.cloudCache.PrefetchPictureToCacheAsync(dataSetDesignItem.ConDesignItemId, cancellationToken);
					}
					catch (Exception ex)
					{
						ideaLogger.LogDebug($"Prefetchig of the picture '{dataSetDesignItem.ConDesignItemId}' failed", ex);
					}
				});
			}
		}

        /// <summary>
        /// Decodes the bytes as UTF-8 and parses the JSON into the requested type.
        /// </summary>
        private TDeserializedType DeserializeJson<TDeserializedType>(byte[] buffer)
        {
			return JsonConvert.DeserializeObject<TDeserializedType>(Encoding.UTF8.GetString(buffer));
        }

        /// <summary>
        /// Reports every picture as obtainable, since GetPictureAsync downloads any missing one.
        /// </summary>
        public bool CanGetPicture(Guid pictureId)
        {
            return true;
        }

        /// <summary>
        /// Holds the exact list instances passed in, without copying, and exposes them as IList, so
        /// changes through either property change those lists.
        /// </summary>
        private class DataSnapshot : IConDesignDataSnapshot
		{
			private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("cb.clouddatasource.datasnapshot");

			private List<ConDesignSet> designSets;

			private List<ConDesignItem> designItems;

			public IList<ConDesignSet> DesignSets
			{
				get
				{
					ideaLogger.LogTrace($"Returning {this.designSets.Count} design sets from the cloud data snapshot.");
					return this.designSets;
				}
			}

			public IList<ConDesignItem> DesignItems
			{
				get
				{
					ideaLogger.LogTrace($"Returning {this.designItems.Count} design items from the cloud data snapshot.");
					return this.designItems;
				}
			}

			public DataSnapshot(List<ConDesignSet> designSets, List<ConDesignItem> designItems)
			{
				this.designSets = designSets;
				this.designItems = designItems;
				ideaLogger.LogTrace($"Created data snapshot for the cloud data source with {designSets.Count} design sets and {DesignItems.Count} design items.");
			}
		}
	}
}
