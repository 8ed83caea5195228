using System;

namespace GALVENO.StructModel
{
	/// <summary>
	/// The kind of analysis that an analysis model is made for (<see cref="IAnalysisModelDescriptor.AnalysisType"/>),
	/// and the groups of kinds that <see cref="IAnalysisModelManager.GetDescriptors(AnalysisType)"/> looks up:
	/// a group holds the flags of its kinds.
	/// </summary>
	[Flags]
	public enum AnalysisType
	{
		None = 0,

		/// <summary>The finite element analysis of the structure.</summary>
		FEM = 1,

		/// <summary>The analysis of the idealized structure under increasing load.</summary>
		LoadIncreasingIdealized = 2,

		/// <summary>The group of the prestress analyses: finite element and load increasing.</summary>
		Prestress = FEM | LoadIncreasingIdealized,
	}
}
