using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A class of results: the load cases, combinations and classes whose results are evaluated
	/// together.
	/// </summary>
	public class ResultClass : ElementBase, IResultClass
	{
		/// <inheritdoc/>
		public string Description { get; set; }

		/// <inheritdoc/>
		public IList<ISelectionItemForResults> Items { get; } = new List<ISelectionItemForResults>();

		/// <inheritdoc/>
		public TypeResultsClass TypeResultClass { get; set; }

		/// <inheritdoc/>
		public TypeUpdateResultClass TypeUpdateResultClass { get; set; }

		/// <inheritdoc/>
		public bool EvaluateCriticalEffects { get; set; }
	}
}
