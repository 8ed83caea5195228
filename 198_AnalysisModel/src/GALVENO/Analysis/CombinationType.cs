namespace GALVENO.Analysis
{
	/// <summary>
	/// The kind of a load combination: ultimate (fundamental, accidental, fatigue, fire) or
	/// serviceability (characteristic, frequent, quasi-permanent, each with its upper and lower
	/// value of prestressing), a combination given as input, or none.
	/// </summary>
	public enum CombinationType
	{
		ULS,
		Fundamental,
		Accidental,
		Fatigue,
		FatigueCyclic,
		FireResistance,
		NonAttachedTendonFatigueUsedInDependentCombination,
		LoadCoefficientPrestressImp2NoPermanent,
		SLS,
		Characteristic,
		Characteristic_sup,
		Characteristic_inf,
		Frequent,
		Frequent_sup,
		Frequent_inf,
		QuasiPermanent,
		QuasiPermanent_sup,
		QuasiPermanent_inf,
		CombinationInput,

		/// <summary>No combination: a result that belongs to none.</summary>
		Empty,

		/// <summary>The serviceability characteristic group of a section's combinations.</summary>
		SLS_Char,

		/// <summary>The serviceability frequent group of a section's combinations, beside Frequent.</summary>
		SLS_Frequent,

		/// <summary>A load combination of no given kind.</summary>
		LoadCombination,
		/// <summary>The limit states of a section extreme built from a member's combinations (ULS is the fundamental one).</summary>
		ULS_ACC,
		ULS_FATIGUE,
		ULS_FATIGUE_SERVICEABILITY,
		SLS_CHARACTERISTICS,
		SLS_FREQUENT,
		SLS_QUASI_PERMANENT,
		FIRE_RESISTANCE,
		ULSFundamental,
		ULSAccidental,
		/// <summary>The kinds that 105's InputLoadConverter names besides these: the maximum and minimum
		/// cyclic (fatigue) load, the seismic and the infrequent combination, and all combinations.</summary>
		FatigueMax,
		FatigueMin,
		Seismic,
		InFrequent,
		All,
		/// <summary>The two long-term fatigue load levels of a section's input loads.</summary>
		LoadFatLongT1,
		LoadFatLongT2,
		/// <summary>The frequent combinations with temperature and with reduced actions, and the
		/// quasi-permanent group, as 105's crack width summary names them.</summary>
		SLS_Frequent_Temperature,
		SLS_Frequent_Reduced,
		SLS_Quasi,
		/// <summary>The permanent combinations of a section's input loads, ultimate and serviceability (105's InputLoadVM rows).</summary>
		PermanentCombinationULS,
		PermanentCombinationSLS,
		/// <summary>The combinations and envelopes that 051's ResultsTools (another version of the concrete results) names.</summary>
		UlsEnvelope,
		AccEnvelope,
		Creep,
		DeformUls,
		Envelope,
		QprofundSlsNonlinOut,
		QprofundUlsNonlinOut,
		SlsEnvelope,
		SlsQpEnvelope,
		SlsQp_ExtrFrame,
		Sls_ExtrFrame,
		UlprofundNonlinNquasipOut,
		UlprofundNonlinOut,
		UlprofundNonlinQpreviousOut,
		Uls,
		UlsAcc,
		UlsAccArmed,
		UlsEnvelopeStraight,
		UlsIshida,
		UlsIshidaRich,
		UlsRcs_AlignedRebar,
		UlsRcs_ResAtElemCrit,
		UlsRcs_ResAtElemEnd,
		UlsSeismic,
		UlsTopBotBySection,
		UlsTwistingRcs_ResAtElemCrit,
		/// <summary>The two combinations a section's results are shown for beside the extreme one, as 105's EC2 capacity,
		/// shear and response chapters find them by (ActualResultCombi.LCombi and ACombi).</summary>
		LCombi,
		ACombi,
		/// <summary>The combinations 105's EC2 crack width table names its forces' combination by: the crack width
		/// check's own frequent and quasi-permanent ones.</summary>
		CRACK_WIDTH_FREQUENT_SLS_COMBINATION,
		CRACK_WIDTH_QUASI_PERMANENT_SLS_COMBINATION,
		/// <summary>The fatigue combinations of the section check's protocol (serviceability and ultimate).</summary>
		FatigueSLS,
		FatigueULS,
		/// <summary>The names 105's limitation rows (CheckLimitationVM) compare the fundamental and accidental
		/// combinations they are made with under.</summary>
		FundamentalCombination = Fundamental,
		AccidentalCombination = Accidental,
		/// <summary>The name 105's load inputs and protocol chapters use for FireResistance.</summary>
		Fire = FireResistance,
		/// <summary>The names 105's load rows (InputLoadVM, InputLoadSlabVM) key the combinations' loads by.</summary>
		FatigueLoadCombination = Fatigue,
		FatigueCyclicLoadCombination = FatigueCyclic,
		CharacteristicCombination = Characteristic,
		FrequentCombination = Frequent,
		QuasiPermanentCombination = QuasiPermanent,
		FireCombination = FireResistance,
		/// <summary>The short names of the characteristic, frequent and quasi-permanent combinations (each with its upper and lower
		/// value of prestressing) that 105's SIA crack width converter names them by.</summary>
		QP = QuasiPermanent,
		QP_sup = QuasiPermanent_sup,
		QP_inf = QuasiPermanent_inf,
		CAR = Characteristic,
		CAR_sup = Characteristic_sup,
		CAR_inf = Characteristic_inf,
		FRE = Frequent,
		FRE_sup = Frequent_sup,
		FRE_inf = Frequent_inf,
		/// <summary>The characteristic combination under the name 105's deflection summary compares it by.</summary>
		characSLS = Characteristic,
		/// <summary>The frequent combination under the name 105's EC2 crack width table compares it by.</summary>
		FREQUENT_SLS_COMBINATION = Frequent,
		/// <summary>The combinations of 105's single-check window that have no kind here: its load groups' Common and seismic kinds, and the fatigue and earth-pressure checks of its EC2 operations.</summary>
		Common = FatigueULS + 1,
		SeismicTwelfth,
		HighSeismic,
		ULSFatigue_EC,
		ULSFatigue_EN1992_2,
		ULSPersist_Transient_Earth,
	}
}
