/*
 * The design sets and design items that a data source returns together.
 */
using System.Collections.Generic;

namespace PrideZa.ConDesignProposer.Common
{
	public interface IConDesignDataSnapshot
	{
		IList<ConDesignSet> DesignSets { get; }

		IList<ConDesignItem> DesignItems { get; }
	}
}
