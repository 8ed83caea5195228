// Stand-in for the connection browser's cloud client: the design-set web service is a server
// that is not here. It answers as a service that can't be reached: IsAvailable is false and
// every other call fails with an HttpRequestException.
using PrideZa.ConDesignProposer.Common;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.SolutionRepository
{
	public class ConnectionBrowserCloudClient : IConnectionBrowserCloudClient
	{
		private readonly HttpClient httpClient;

		public ConnectionBrowserCloudClient(HttpClient httpClient)
		{
			this.httpClient = httpClient;
		}

		public Task<bool> IsAvailable() => Task.FromResult(false);

		public Task<byte[]> GetDesignSetsAsync(CancellationToken cancellationToken) => Unavailable<byte[]>();

		public Task<byte[]> GetDesignSetAsync(Guid designSetId, CancellationToken cancellationToken) => Unavailable<byte[]>();

		public Task<byte[]> CreateDesignSetAsync(ConDesignSet designSet, CancellationToken cancellationToken) => Unavailable<byte[]>();

		public Task<byte[]> GetDesignItemsAsync(Guid designSetId, CancellationToken cancellationToken) => Unavailable<byte[]>();

		public Task<bool> DeleteDesignSetAsync(Guid designSetId, CancellationToken cancellationToken) => Unavailable<bool>();

		public Task<IConDesignItem> GetDesignItem(Guid designItemId, CancellationToken cancellationToken) => Unavailable<IConDesignItem>();

		public Task<byte[]> GetDesignItemPictureAsync(Guid designItemId, CancellationToken cancellationToken) => Unavailable<byte[]>();

		public Task<IConDesignItem> PublishAsync(IConDesignItem designItem, byte[] picture, CancellationToken cancellationToken, ConDesignSetType type) => Unavailable<IConDesignItem>();

		public Task DeleteDesignItemAsync(Guid designItemId, CancellationToken cancellationToken) => Unavailable<bool>();

		public Task UpdateDesignItemAsync(IConDesignItem designItem, CancellationToken cancellationToken) => Unavailable<bool>();

		private Task<T> Unavailable<T>()
		{
			var failed = new TaskCompletionSource<T>();
			failed.SetException(new HttpRequestException($"The design-set service at '{this.httpClient?.BaseAddress}' is not available."));
			return failed.Task;
		}
	}
}
