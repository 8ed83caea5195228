namespace GALVENO.Services.Concrete.IntDiagram
{
	/// <summary>
	/// How the interaction diagram is evaluated: which forces grow until the section's forces reach
	/// the diagram (the code setup's check type), how the diagram's surface is made between its points,
	/// and how the reinforcement is taken when the diagram is exported.
	/// </summary>
	public enum IntDiagCheckMethod
	{
		/// <summary>N, My and Mz grow together until they reach the diagram.</summary>
		NuMuMu,

		/// <summary>The moments stay as they are; N grows until it reaches the diagram.</summary>
		NuMM,

		/// <summary>N stays as it is; the moments grow until they reach the diagram.</summary>
		NMuMu,

		/// <summary>Export: the diagram's N-M planes.</summary>
		NM,

		/// <summary>Export: the whole N-My-Mz surface.</summary>
		NMxMy,

		/// <summary>The surface between the diagram's points is their convex hull.</summary>
		ConvexHull,

		/// <summary>The surface between the diagram's points follows their tangents.</summary>
		Tangent,

		/// <summary>The diagram is reached through the parametrized coefficient beta.</summary>
		ParametrizedCoeficientBeta,

		/// <summary>The diagram is reached along a similar (proportional) path.</summary>
		Similar,

		/// <summary>Export: each bar at its exact point.</summary>
		ReinfPointsExact,

		/// <summary>Export: the bars smeared into thin layers.</summary>
		ReinfThinLayer,

		/// <summary>The SIA setup's name of <see cref="NuMuMu"/>.</summary>
		IDCheck_NxMyMz = NuMuMu,

		/// <summary>The SIA setup's name of <see cref="NuMM"/>.</summary>
		IDCheck_NxMM = NuMM,

		/// <summary>The SIA setup's name of <see cref="NMuMu"/>.</summary>
		IDCheck_NxMxMy = NMuMu,
	}
}
