using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// A load case of the analysis model: the nodal forces and moments the solver applies together.
	/// </summary>
	public interface ISolverLoadCase
	{
		int Id { get; }

		int LoadCaseTypeId { get; set; }

		IList<ForceInNode> ForcesInNode { get; }

		IList<MomentInNode> MomentsInNode { get; }

		int GetId();

		void SetId(int id);
	}
}
