namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// The limit state and design situation a result class is made for.
	/// </summary>
	public enum TypeResultsClass
	{
		/// <summary>Ultimate limit state, persistent and transient design situations.</summary>
		ULS,

		/// <summary>Ultimate limit state, accidental design situation.</summary>
		ULSAccidentalDesignSituation,

		/// <summary>Ultimate limit state, fatigue.</summary>
		ULSFatigueDesignSituation,

		/// <summary>Serviceability limit state.</summary>
		SLS,

		/// <summary>Serviceability limit state, characteristic combinations.</summary>
		SLSCharacteristic,

		/// <summary>Serviceability limit state, frequent combinations.</summary>
		SLSFrequent,

		/// <summary>Serviceability limit state, quasi-permanent combinations.</summary>
		SLSQuasiPermanent,
	}
}
