using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// A named list of elements of the analysis model (the elements of a member's plates, a group the solver
	/// reports results for).
	/// </summary>
	public interface IElementsList
	{
		int Id { get; set; }

		List<int> Elements { get; }

		/// <summary>
		/// The index under which the solver stores the stresses of the listed elements.
		/// </summary>
		int IndexOfStoreElements { get; set; }

		void AddMember(int elementId);
	}
}
