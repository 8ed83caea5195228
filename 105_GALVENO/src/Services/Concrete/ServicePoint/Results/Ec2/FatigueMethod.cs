namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The fatigue check of EN 1992-1-1 6.8 (and its annex NN for bridges) that governs a
	/// combination's fatigue result: the concrete (under compression, or its shear resistance by
	/// 6.8.7(4), by the VRd,c table or by NN.3.2), the reinforcement in tension and the shear
	/// reinforcement (6.8.4, 6.8.5; NN.2.1/NN.3.1) or the prestressing steel. None: not determined.
	/// </summary>
	public enum FatigueMethod
	{
		None,
		Concrete,
		ConcreteCompression,
		ConcreteShear,
		ConcreteShear2_2,
		ConcreteShearNN_32,
		ConcreteShearTableVrdc,
		ConcreteShearTableVrdcLessThan,
		ConcreteShearNN_21,
		ConcreteShearNN_31,
		ReinforcementTensionResistance,
		ShearReinfResistance,
		PrestressResistance,
		PrestressResistanceNN_21,
		PrestressResistanceNN_31,
	}
}
