/*
 * Grants one user a list of permissions on the single design set named by DesignSetId.
 */
using System;
using System.Collections.Generic;

namespace PrideZa.ConDesignProposer.Common
{
	public interface IConDesignSetAuthorization
	{
		Guid Id { get; set; }

		string UserId { get; set; }

		Guid DesignSetId { get; set; }

		List<Permission> Permissions { get; set; }
	}
}
