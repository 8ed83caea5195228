/*
 * Pairs a project's Guid with the name of the blob that stores it.
 */
using System;

namespace PrideZa.ConDesignProposer.Common
{
	public class ConProjectInfo
	{
		public Guid Id { get; set; }

		public string ProjectBlobName { get; set; }
	}
}
