/*
 * Holds one-dimensional check results in a private list, exposed only as a non-generic
 * ICollection.
 */
using System.Collections;
using System.Collections.Generic;

using GALVENO.Services.CheckResults;

namespace GALVENO.Services.Common.ServiceOne.Calculator
{
	public class CheckResults : ICheckResults
	{
		private List<ICheckResult1D> results = new List<ICheckResult1D>();

		public ICollection Results => results;
	}
}
