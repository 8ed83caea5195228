using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.SolutionRepository
{
	/// <summary>
	/// Opens the cache's files by name, each held by one opener at a time.
	/// </summary>
	public interface ICloudCacheStorage
	{
		Task<ICloudCacheStorageFile> OpenFileStorageAsync(string fileName, CancellationToken cancellationToken);
	}
}
