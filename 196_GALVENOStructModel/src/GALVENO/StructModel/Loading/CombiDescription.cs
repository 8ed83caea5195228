using System;
using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A combination as the results are evaluated for it: the item it comes from (a load case,
	/// combination or result class) and its rule, the load cases with their coefficients.
	/// </summary>
	[Serializable]
	public class CombiDescription : ElementBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CombiDescription"/> class.
		/// </summary>
		public CombiDescription()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CombiDescription"/> class with an id.
		/// </summary>
		/// <param name="id">The id.</param>
		public CombiDescription(int id)
		{
			this.Id = id;
		}

		/// <summary>Gets or sets the item the combination comes from.</summary>
		public IModelItem CombinationInput { get; set; }

		/// <summary>Gets or sets the description.</summary>
		public string Description { get; set; }

		/// <summary>Gets or sets the group of the calculation the combination was made in.</summary>
		public string CalculationGroup { get; set; }

		/// <summary>Gets or sets what kind of combination it is: a plain one, an envelope, the prestress.</summary>
		public CombiDescriptionType DescriptionType { get; set; }

		/// <summary>
		/// Gets or sets where the combination comes from: 0 a load case, 1 an ULS and 2 an SLS
		/// combination, and so on as the result files number them.
		/// </summary>
		public int Type { get; set; }

		/// <summary>Gets the load cases with their coefficients.</summary>
		public List<CombiCoefficient> CombiRule { get; } = new List<CombiCoefficient>();
	}
}
