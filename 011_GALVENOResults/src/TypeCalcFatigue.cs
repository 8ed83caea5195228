namespace GALVENO.Results
{
	/// <summary>
	/// How fatigue results are worked out: from the initial stress, the envelope or spectrum of actions or stresses, or the stress range and its extremes.
	/// </summary>
	public enum TypeCalcFatigue
	{
		OnlyInitialStress,
		ActionEnvelope,
		ActionSpectrum,
		StressSpectrum,
		Stress_MAXMAX,
		Stress_MINMIN,
		Stress_Range
	}
}
