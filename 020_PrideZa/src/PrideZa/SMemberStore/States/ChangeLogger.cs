using PrideZa.SMemberStore.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMemberStore.States
{
	/// <summary>
	/// Data structure that stores Changes in ProjectT
	/// </summary>
	public class ChangeLogger : List<ObjectDiff>
	{
		public ChangeLogger() :
			base()
		{
		}

		/// <summary>
		/// The delegate runs once per call, and the result is kept only if it reports at least one
		/// difference.
		/// </summary>
		public void EvaluateChange(Func<ObjectDiff> eval)
		{
			var diff = eval();

			// An empty diff is dropped, so the list only ever holds diffs with differences.
			if (diff.Differencies.Any())
			{
				this.Add(diff);
			}
		}
	}
}
