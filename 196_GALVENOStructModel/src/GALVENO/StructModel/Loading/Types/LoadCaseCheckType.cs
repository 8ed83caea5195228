namespace GALVENO.StructModel.Loading.Types
{
	/// <summary>
	/// The check that a load case is meant for: an ultimate, serviceability, accidental, fatigue, fire or creep
	/// check, or the compression, tension or prestressing case of a concrete NLA check.
	/// </summary>
	public enum LoadCaseCheckType
	{
		/// <summary>A critical (stability) check.</summary>
		CriticalCheck,

		/// <summary>The ultimate limit state.</summary>
		Uls,

		/// <summary>The ultimate limit state only, without the cases that also serve other checks.</summary>
		Ulsonly,

		/// <summary>The accidental limit state (an accidental ULS combination).</summary>
		UlsAccidental,

		/// <summary>The serviceability limit state.</summary>
		Sls,

		/// <summary>The characteristic serviceability combination.</summary>
		SlsCharacteristic,

		/// <summary>The frequent serviceability combination.</summary>
		SlsFrequent,

		/// <summary>The quasi-permanent serviceability combination.</summary>
		SlsQuasiPermanent,

		/// <summary>The fatigue check.</summary>
		Fatigue,

		/// <summary>The fire check.</summary>
		Fire,

		/// <summary>The creep of concrete.</summary>
		Creep,

		/// <summary>The compression case of the concrete NLA check.</summary>
		LcCheckCompression,

		/// <summary>The tension case of the concrete NLA check.</summary>
		LcCheckTension,

		/// <summary>The prestressing case of the concrete NLA check.</summary>
		LcCheckPrestressing,

		// The names other versions of the callers give the same checks (aliases: stored numbers keep their meaning).
		ULS = Uls,
		SLS = Sls,
		ALS = UlsAccidental,
		Acc = UlsAccidental,
		FatigueCheck = Fatigue,
	}
}
