using System;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.SolutionRepository
{
	/// <summary>
	/// Design sets, their items and pictures as raw bytes, read from the cache or downloaded into it.
	/// </summary>
	public interface ICloudCache
	{
		Task<byte[]> GetCachedDesignSetsAsync(CancellationToken cancellationToken);

		Task<byte[]> GetUpdatedDesignSetsAsync(CancellationToken cancellationToken);

		Task<byte[]> GetCachedDesignItemsAsync(Guid designSetId, CancellationToken cancellationToken);

		Task<byte[]> GetUpdatedDesignItemsAsync(Guid designSetId, CancellationToken cancellationToken);

		Task<byte[]> GetCachedPictureAsync(Guid pictureId, CancellationToken cancellationToken);

		Task PrefetchPictureToCacheAsync(Guid pictureId, CancellationToken cancellationToken);
	}
}
