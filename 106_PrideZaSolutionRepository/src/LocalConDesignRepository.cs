using PrideZa.ConDesignProposer.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.SolutionRepository
{
	/// <summary>
	/// The design sets shipped with the program and those of the cloud (through its cache), as one
	/// repository; it holds what was last pulled or loaded. The cache's folder belongs to the cloud
	/// data source's cache storage.
	/// </summary>
	public class LocalConDesignRepository : IConDesignRepository, IDesignSetSynchronizer
	{
		private readonly IConDesignDataSource localDataSource;

		private readonly IConDesignDataSource cloudDataSource;

		private IConDesignDataSnapshot localSnapshot;

		private IConDesignDataSnapshot cloudSnapshot;

		public LocalConDesignRepository(IConDesignDataSource localDataSource, IConDesignDataSource cloudDataSource, string cachePath)
		{
			this.localDataSource = localDataSource;
			this.cloudDataSource = cloudDataSource;
		}

		public IQueryable<ConDesignItem> ConDesignItems => this.Snapshots().SelectMany(s => s.DesignItems).AsQueryable();

		public IQueryable<ConDesignSet> ConDesignSets => this.Snapshots().SelectMany(s => s.DesignSets).AsQueryable();

		/// <summary>
		/// No user attributes are kept here.
		/// </summary>
		public IQueryable<ConDesignItemUserAttributes> UserAttributes => Enumerable.Empty<ConDesignItemUserAttributes>().AsQueryable();

		public Task<byte[]> GetPictureAsync(Guid pictureId)
		{
			return this.localDataSource.CanGetPicture(pictureId)
				? this.localDataSource.GetPictureAsync(pictureId)
				: this.cloudDataSource.GetPictureAsync(pictureId);
		}

		/// <summary>
		/// Downloads all sets and items; a failed download keeps what was held before.
		/// </summary>
		public async Task PullAllDataFromCloudAsync(CancellationToken cancellationToken)
		{
			this.localSnapshot = await this.localDataSource.GetDataSnapshotAsync(true);
			this.cloudSnapshot = await this.cloudDataSource.GetDataSnapshotAsync(true);
		}

		/// <summary>
		/// Reads the cached sets and items; what the cache lacks is downloaded.
		/// </summary>
		public async Task LoadAllDataFromCacheAsync(CancellationToken cancellationToken)
		{
			this.localSnapshot = await this.localDataSource.GetDataSnapshotAsync(false);
			this.cloudSnapshot = await this.cloudDataSource.GetDataSnapshotAsync(false);
		}

		private IEnumerable<IConDesignDataSnapshot> Snapshots()
		{
			return new[] { this.localSnapshot, this.cloudSnapshot }.Where(s => s != null);
		}
	}
}
