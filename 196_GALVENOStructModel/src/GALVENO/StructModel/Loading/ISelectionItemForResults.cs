using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// An item the results are shown for: a load case, a combination or a result class.
	/// </summary>
	public interface ISelectionItemForResults : IModelItem
	{
		/// <summary>Gets or sets the load case or combination whose results are selected.</summary>
		IModelItem LoadItem { get; set; }

		/// <summary>Gets or sets the factor the item's results are taken with.</summary>
		double Coeff { get; set; }

		/// <summary>Gets or sets how the item is evaluated in its result class.</summary>
		TypeClassEvaluation TypeClassEvaluation { get; set; }
	}
}
