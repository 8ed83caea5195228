namespace GALVENO.Services.Setup
{
	/// <summary>
	/// The national annex whose values a Eurocode setup takes.
	/// </summary>
	public enum NationalAnnexCode
	{
		/// <summary>No annex: the code has none.</summary>
		None,

		/// <summary>The recommended values of the Eurocode itself.</summary>
		EN,

		Czech,
		Slovak,
		Dutch,
		Austria,
		Belgium,
		Germany,
		Singapore,
		Poland,
		UnitedKingdom,
		BG,
		DK,
		EE,
		ES,
		SIA2018,

		// The Czech annex's variants.
		cz_si,
		cz_si_PT2,
		cz_pr,
		cz_pr_PT1,
		cz_pr_PT2,
		cz_ia,
		cz_ia_PT1,

		// The annex under which EN 1992-2's concrete member data asks for the tendons' protection level.
		ApNa,

		// The other names under which the callers read the same annexes.
		Undefined = None,
		UNDEFINED = None,
		BSP = EN,
		Standard = EN,
		Default = EN,
		NoNA = EN,
		EU_recommended = EN,
		ENStandard = EN,
		GENERAL = EN,
		IDEA = EN,
		PrideZa = EN,
		CZ = Czech,
		cz = Czech,
		CSN = Czech,
		NA_CSN_EN1992_1_1 = Czech,
		STN = Slovak,
		NL = Dutch,
		NEN = Dutch,
		NL_Dutch = Dutch,
		AT = Austria,
		AUSTRIA = Austria,
		BE = Belgium,
		BEL = Belgium,
		DE = Germany,
		DIN = Germany,
		ANNEX_GERMANY_DIN = Germany,
		PN = Poland,
		UNITEDKINGDOM = UnitedKingdom,
		British = UnitedKingdom,
		BritishStandard = UnitedKingdom,
		EC2_UK = UnitedKingdom,
		eur1993_1_1_2005_AC2011 = UnitedKingdom,
		/// <summary>The names 105's project data summary (ProjectDataInfoViewModel) reads the annexes under: UK is the
		/// recommended annex it shows as plain EN, UKwithExceptions the British one.</summary>
		UK = EN,
		UKwithExceptions = UnitedKingdom,
		CZchosenProcedures = Czech,
		SK = Slovak,
		SG = Singapore,
		PL = Poland,
		EstonianNationalAnnexToEN_2004 = EE,
	}
}
