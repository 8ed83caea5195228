/*
 * Grants one user a list of permissions tied to a license id rather than a design set.
 */
using System;
using System.Collections.Generic;

namespace PrideZa.ConDesignProposer.Common
{
	public interface IConDesignSetCompanyAuthorization
	{
		Guid Id { get; set; }

		string UserId { get; set; }

		string LicenseId { get; set; }

		List<Permission> Permissions { get; set; }
	}
}
