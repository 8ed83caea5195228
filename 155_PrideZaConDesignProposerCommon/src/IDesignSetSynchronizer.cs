/*
 * Fills design-set data either by pulling it from the cloud or by loading it from the local cache.
 */
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.ConDesignProposer.Common
{
	public interface IDesignSetSynchronizer
	{
		Task PullAllDataFromCloudAsync(CancellationToken cancellationToken);

		Task LoadAllDataFromCacheAsync(CancellationToken cancellationToken);
	}
}
