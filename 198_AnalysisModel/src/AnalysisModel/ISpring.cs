using System;

namespace AnalysisModel
{
	/// <summary>
	/// A spring element of the analysis model between two nodes (a support's or a bearing's stiffness).
	/// </summary>
	public interface ISpring : ICloneable
	{
		int Id { get; set; }

		int NodeA { get; set; }

		int NodeB { get; set; }

		/// <summary>The node that the spring stands on: its first node.</summary>
		int NodeId { get; }

		double Stiffness { get; set; }

		/// <summary>The spring's stiffness C, as <see cref="Stiffness"/>.</summary>
		double Spring_stiffness_C { get; set; }

		int PropertyId { get; set; }

		int MaterialId { get; set; }

		int GetId();
	}
}
