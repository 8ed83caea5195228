namespace CI.Units
{
	/// <summary>
	/// The systems of units that a project, a setting or a library item is made for.
	/// </summary>
	public enum EUnitSystem
	{
		/// <summary>None chosen: the program's default.</summary>
		None = 0,

		/// <summary>The program's default.</summary>
		Default = None,

		/// <summary>Metric units.</summary>
		Metric = 1,

		/// <summary>SI units: the metric ones.</summary>
		SI = Metric,

		/// <summary>Imperial units.</summary>
		Imperial = 2,

		/// <summary>The US customary units: the imperial ones.</summary>
		US = Imperial,

		/// <summary>The units of the Eurocodes.</summary>
		Eurocodes,

		/// <summary>International units.</summary>
		International,

		/// <summary>Metric units in the model.</summary>
		ModelMetric,

		/// <summary>For any system of units.</summary>
		Universal,
	}
}
