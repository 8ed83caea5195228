using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A class of results: the load cases and combinations whose extremes are evaluated together.
	/// </summary>
	public interface IResultClass : IModelItem
	{
		/// <summary>Gets or sets the description of the class.</summary>
		string Description { get; set; }

		/// <summary>Gets the load cases, combinations and classes the class takes its results from.</summary>
		System.Collections.Generic.IList<ISelectionItemForResults> Items { get; }

		/// <summary>Gets or sets the kind of results the class stands for.</summary>
		TypeResultsClass TypeResultClass { get; set; }

		/// <summary>Gets or sets how the class is kept up to date with the model's combinations.</summary>
		TypeUpdateResultClass TypeUpdateResultClass { get; set; }

		/// <summary>Gets or sets whether only the critical combinations of the class are evaluated.</summary>
		bool EvaluateCriticalEffects { get; set; }
	}
}
