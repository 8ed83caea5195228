using CI.Common;
using GALVENO.Analysis;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// One point of a section's moment–curvature (M-N-kappa) diagram: the forces, the strain plane
	/// that carries them, the compression zone depth, the strain and stress of the extreme top and
	/// bottom fibres, and the secant stiffnesses.
	/// </summary>
	public class MNKappaPoint
	{
		/// <summary>Gets or sets what the point marks in the diagram.</summary>
		public TypeMNKappaPoint TypeOfMNKappaPoint { get; set; }

		/// <summary>Gets or sets the forces of the point.</summary>
		public InternalForce Fd { get; set; }

		/// <summary>Gets or sets the strain plane (its curvatures are the kappa of the point).</summary>
		public PlaneDeformation Plane { get; set; }

		/// <summary>Gets or sets the depth of the compression zone.</summary>
		public double X { get; set; }

		/// <summary>Gets or sets the extreme top fibre.</summary>
		public IResultCheckPoint TopPoint { get; set; }

		/// <summary>Gets or sets the extreme bottom fibre.</summary>
		public IResultCheckPoint BottomPoint { get; set; }

		/// <summary>Gets or sets the secant stiffnesses at the point.</summary>
		public ISectStiffnesses Stiffnesses { get; set; }
	}
}
