namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The kinds its callers name.
	/// </summary>
	public enum TypeSLSLimitStressCheck
	{
		ConcreteConstLocalStressLayerSLS,
		ConcreteVarLocalStressLayerSLS,
		ConcreteVarNumericLocalStressLayerSLS,
		SteelConstLocalStressLayerSLS,
		CE_Limit_StressCompresionConcrete,
		CE_Limit_StressCompresionConcreteField,
		CE_Limit_Tendon,
		CE_Limit_StressTensionReinfar,
	}
}
