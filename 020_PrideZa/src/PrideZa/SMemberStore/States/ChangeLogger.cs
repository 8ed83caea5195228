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
			if (diff.Differences.Any())
			{
				this.Add(diff);
			}
		}

		/// <summary>
		/// Records the change that eval works out; another name of <see cref="EvaluateChange"/>.
		/// </summary>
		public void LogObj(Func<ObjectDiff> eval) => EvaluateChange(eval);

		/// <summary>
		/// Records the change that eval works out; another name of <see cref="EvaluateChange"/>.
		/// </summary>
		public void LogChange(Func<ObjectDiff> eval) => EvaluateChange(eval);

		/// <summary>
		/// Takes over the changes that another log recorded.
		/// </summary>
		public void Merge(ChangeLogger other) => AddRange(other);
	}
}
