using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Picks design items and sets for a requested connection.
	/// </summary>
	public interface IConDesignProposer
	{
		/// <summary>
		/// Remote propose set of feasible connection items for a given connected members geometry.
		/// </summary>
		/// <param name="filter">filter</param>
		/// <returns></returns>
		IEnumerable<IConDesignItem> ProposeItems(ProposalPreferences filter);

		/// <summary>
		/// Returns all design sets.
		/// </summary>
		/// <returns></returns>
		IQueryable<ConDesignSet> ProposeDesignSets();

		/// <summary>
		/// Returns design set by id.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		ConDesignSet GetDesignSet(Guid id);
	}
}
