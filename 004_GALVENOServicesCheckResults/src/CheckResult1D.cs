namespace GALVENO.Services.CheckResults
{
	using System;
	using System.Collections.Generic;
	using Perst;

	/// <summary>
	/// ICheckResult1D implementation of results
	/// </summary>
	internal class CheckResult1D : CheckResult1DKey, ICheckResult1D
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CheckResult1D"/> class.
		/// </summary>
		/// <param name="memberKey">member key</param>
		/// <param name="loadingKey">loading key</param>
		/// <param name="checkType">Guid type </param>
		internal CheckResult1D(int memberKey, int loadingKey, Guid checkType)
			: base(memberKey, loadingKey, checkType)
		{
		}

		/// <summary>
		/// Add result classes to data store
		/// </summary>
		/// <param name="result"> add result</param>
		public void Add(Results.Checks.IResultCheckBase result)
		{
			// Results are appended to the list held by the key, so calling Add twice with the same
			// result stores it twice; no duplicate check is made.
			this.Results.Add(result);
		}

		/// <summary>
		/// Add collection of result to data store
		/// </summary>
		/// <param name="result">Collection of result</param>
		public void Add(IEnumerable<Results.Checks.IResultCheckBase> result)
		{
			// Each item is appended in enumeration order; a null collection throws before anything
			// is added.
			foreach (Results.Checks.IResultCheckBase item in result)
			{
				this.Results.Add(item);
			}
		}
	}
}
