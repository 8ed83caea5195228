using CI.Common;
using GALVENO.Services.Concrete.IntDiagram;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The capacity of a section in one combination: the resistant forces where the ray of the
	/// design forces meets the interaction diagram (Fu1, and Fu2 on the other side).
	/// </summary>
	public class ResultDiagramCapacityOneCombi : ResOneCombiBase
	{
		/// <summary>Gets or sets the first resistant forces.</summary>
		public InternalForce Fu1 { get; set; }

		/// <summary>Gets or sets the second resistant forces.</summary>
		public InternalForce Fu2 { get; set; }

		/// <summary>Gets or sets the resistant forces the design forces are checked against.</summary>
		public InternalForce Fu { get; set; }

		/// <summary>Gets or sets the part of the design forces added to the section's own (second order effects, imperfections).</summary>
		public InternalForce Fadd { get; set; }

		/// <summary>Gets or sets how the design forces were taken to the diagram.</summary>
		public IntDiagCheckMethodFlags CheckMethod { get; set; }
	}
}
