using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// A load case of the analysis model.
	/// </summary>
	public class SolverLoadCase : ISolverLoadCase
	{
		public int Id { get; set; }

		public int LoadCaseTypeId { get; set; }

		/// <summary>
		/// Gets the number of the load case (or buckling mode) of the structural model this case comes from.
		/// </summary>
		public int LoadCase { get; private set; }

		/// <summary>
		/// Gets the kind of the case, when one was set.
		/// </summary>
		public CaseType? CaseType { get; private set; }

		public IList<ForceInNode> ForcesInNode { get; } = new List<ForceInNode>();

		public IList<MomentInNode> MomentsInNode { get; } = new List<MomentInNode>();

		public int GetId()
		{
			return Id;
		}

		public void SetId(int id)
		{
			Id = id;
		}

		public void SetLoadCase(int loadCase)
		{
			LoadCase = loadCase;
		}

		public void SetCaseType(CaseType caseType)
		{
			CaseType = caseType;
		}
	}
}
