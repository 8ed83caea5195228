using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Concrete.SingleCheckProject.Results
{
	/// <summary>
	/// The results of the checks of one section (or extreme): one result of each kind, a result set
	/// replacing one of its kind.
	/// </summary>
	public class ResultInSectionProvider : IResultInSectionProvider
	{
		private readonly List<IResultCheckBase> results = new List<IResultCheckBase>();

		public IResultCheckBase GetResult(Type resultType)
		{
			return this.results.FirstOrDefault(r => resultType.IsInstanceOfType(r));
		}

		public void SetResult(IResultCheckBase result)
		{
			this.results.RemoveAll(r => r.GetType() == result.GetType());
			this.results.Add(result);
		}

		public IResultCheckBase GetOverallResult(ResultProviderSettings settings, bool bySetup)
		{
			if (this.results.Count == 0)
			{
				return null;
			}

			var overall = new ResOverallCheck();
			overall.AddResults(bySetup && settings != null ? this.results.Where(settings.IsChecked) : this.results);
			return overall;
		}

		public IEnumerator<IResultCheckBase> GetEnumerator() => this.results.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
	}
}
