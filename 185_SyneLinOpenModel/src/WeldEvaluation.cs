namespace SyneLin.OpenModel
{
	public enum WeldEvaluation
	{
		ApplyPlasticWeldElements,
		Redistribution,
		ePlasticRedistribution,
		Direction,
		Directional,
		ForceInDirection,
		MaxForceBrace,
		Huber_Mises,
		ForceResultant,
		EquivalentStress,
		MaxForceElement,
		Plastic
	}
}
