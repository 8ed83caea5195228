/*
 * Asynchronous calls to the connection browser cloud service for design sets and design items. The
 * read and create calls for sets, the item list and item pictures return raw byte arrays, leaving
 * decoding to the caller, while GetDesignItem and PublishAsync return an IConDesignItem.
 * PublishAsync sends an item with its picture bytes into a set of the given kind. Every member
 * except IsAvailable takes a CancellationToken.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.ConDesignProposer.Common
{
	public interface IConnectionBrowserCloudClient
	{
		Task<byte[]> GetDesignSetsAsync(CancellationToken cancellationToken);

		Task<byte[]> GetDesignSetAsync(Guid designSetId, CancellationToken cancellationToken);

		Task<byte[]> CreateDesignSetAsync(ConDesignSet designSet, CancellationToken cancellationToken);

		Task<byte[]> GetDesignItemsAsync(Guid designSetId, CancellationToken cancellationToken);

		Task<bool> DeleteDesignSetAsync(Guid designSetId, CancellationToken cancellationToken);

		Task<IConDesignItem> GetDesignItem(Guid designItemId, CancellationToken cancellationToken);

		Task<byte[]> GetDesignItemPictureAsync(Guid designItemId, CancellationToken cancellationToken);

		Task<IConDesignItem> PublishAsync(IConDesignItem designItem, byte[] picture, CancellationToken cancellationToken, ConDesignSetType type);

		Task DeleteDesignItemAsync(Guid designItemId, CancellationToken cancellationToken);

		Task UpdateDesignItemAsync(IConDesignItem designItem, CancellationToken cancellationToken);

		Task<bool> IsAvailable();
	}
}
