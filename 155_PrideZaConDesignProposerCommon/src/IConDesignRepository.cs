/*
 * Queryable access to design items, design sets and per-user item attributes, plus asynchronous
 * lookup of picture bytes by Guid.
 */
using System;
using System.Threading.Tasks;
using System.Linq;

namespace PrideZa.ConDesignProposer.Common
{
	public interface IConDesignRepository
	{
		IQueryable<ConDesignItem> ConDesignItems { get; }

		IQueryable<ConDesignSet> ConDesignSets { get; }

		IQueryable<ConDesignItemUserAttributes> UserAttributes { get; }

		/// <summary>
		/// Gets picture with the specified Guid.
		/// </summary>
		Task<byte[]> GetPictureAsync(Guid pictureId);
	}
}
