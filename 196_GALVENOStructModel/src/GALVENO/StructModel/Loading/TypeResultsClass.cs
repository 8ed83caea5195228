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

		/// <summary>Ultimate limit state, persistent design situation only.</summary>
		RCULSPermanent,

		/// <summary>Stability, persistent design situation.</summary>
		RCStabPermanent,

		/// <summary>The class whose design ratios are shown.</summary>
		DesignRatio,

		/// <summary>A class of the model's results.</summary>
		ResultsClass,

		/// <summary>The superposition of all the load cases.</summary>
		Superposition,

		// The kinds the combination selection dialogs switch on: one class for each item (or each
		// item of a continuous member), the upper and lower non-continuous ULS bounds, fatigue, and
		// the stress check's ULS and SLS kinds.
		OneForeachItem,
		OneForeachItemCont,
		ULSNonContUpper,
		ULSNonContLower,
		SLSFatique,
		ULS_BASIC,
		SLS_CHARACTERISTIC,
		SLS_FREQUENT,
		SLS_PRACTICALLY_PERMANENT,
		SLS_QUAS_PER,
		SLS_RARE,

		// The kinds the result class manager maps to and from its combination types: the SLS
		// envelopes, the frequent, quasi-permanent and rare values, the ULS minimum and maximum,
		// the accompanying effects and fatigue.
		Serviceability,
		EnvelopeServiceability,
		Frequently,
		QuasiPermanent,
		Rare,
		Min,
		Max,
		AccompanyingEffects,
		Fatigue,

		/// <summary>Ultimate limit state, seismic design situation.</summary>
		ULSSeismic,

		// The other names under which the callers read the same kinds.
		RCULSPermanentAndTransient = ULS,
		RCFatigue = ULSFatigueDesignSituation,
		RCSLSChar = SLSCharacteristic,
		SLSChar = SLSCharacteristic,
		RCSLSFreq = SLSFrequent,
		SLSFreq = SLSFrequent,
		RCSLSQuasiPermanent = SLSQuasiPermanent,
		SLSQuasi = SLSQuasiPermanent,
		SLSQuaziPerm = SLSQuasiPermanent,
		SLSCharact = SLSCharacteristic,
		SLSFatigue = SLSFatique,
		ULSAccidental = ULSAccidentalDesignSituation,
	}
}
