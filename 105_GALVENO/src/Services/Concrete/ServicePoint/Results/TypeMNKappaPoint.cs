namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// What a marked point of a moment-curvature (M-N-kappa) diagram stands for.
	/// </summary>
	public enum TypeMNKappaPoint
	{
		NotSpecified,

		/// <summary>The first crack: the cracking moment.</summary>
		CrackingMoment,

		/// <summary>The serviceability limit: the first yield of the reinforcement or the stress limit.</summary>
		Serviceability,

		/// <summary>The ultimate limit: the greatest moment.</summary>
		Ultimate,

		/// <summary>The design load's moment.</summary>
		DesignLoad,

		/// <summary>The greatest moment on the rising part of the diagram.</summary>
		RiseNMmax,

		/// <summary>The moment where the diagram rises again after the cracking plateau.</summary>
		RiseFromTunnel,
	}
}
