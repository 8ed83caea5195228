namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The kinds its callers name.
	/// </summary>
	public enum PrestressInputType
	{
		PrestressingAfterLongTermLosses,
		DesignPrestressingValues,
		PrestressingAfterTransferLosses,
		EffectiveForce,
		STAge,
		UserInput,
		LTAge,
		Losses,
		IniciatalStress,
		EstLossesStress,
		Stress,
		CalculatedPrestressLoss,
		AdditionalPrestressForce,
		WithoutLosses,
		PereloadedAndEsmForceTransfer,
	}
}
