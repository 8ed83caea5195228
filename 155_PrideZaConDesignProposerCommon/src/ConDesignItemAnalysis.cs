/*
 * Links an analysis record to a design set by that set's Guid.
 */
using System;

namespace PrideZa.ConDesignProposer.Common
{
	public class ConDesignItemAnalysis
	{
		public Guid DesignSetId { get; set; }
	}
}
