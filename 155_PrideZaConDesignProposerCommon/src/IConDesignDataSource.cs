/*
 * Loads design data as one snapshot, reloading when refreshData is true, and serves item pictures
 * by Guid.
 */
using PrideZa.ConDesignProposer.Common;
using System;
using System.Threading.Tasks;


namespace PrideZa.ConDesignProposer.Common
{
	public interface IConDesignDataSource
	{
		Task<IConDesignDataSnapshot> GetDataSnapshotAsync(bool refreshData);

		bool CanGetPicture(Guid pictureId);

		Task<byte[]> GetPictureAsync(Guid pictureId);
	}

}
