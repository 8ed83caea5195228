/*
 * Per-user data for one design item, keyed by item Guid and user id, with a like count.
 */
using System;

namespace PrideZa.ConDesignProposer.Common
{
	public class ConDesignItemUserAttributes
	{
		public Guid DesignItemId { get; set; }

		public string UserId { get; set; }

		public int Likes { get; set; }
	}
}
