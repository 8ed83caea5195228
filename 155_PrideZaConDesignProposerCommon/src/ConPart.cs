namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Subcomponent definition for CON XML.
	/// </summary>
	public class ConPart
	{
		/// <summary>
		/// Subcomponent category by stifness.
		/// </summary>
		public StiffnessCategoryTypes Stiffness { get; set; }

		/// <summary>
		/// Subcomponent category by IDEA's rules.
		/// </summary>
		public ConPartCategoryTypes Category { get; set; }

	}
}
