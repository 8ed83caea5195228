namespace SyneLin.OpenModel.Loading
{
	public enum TypeCalculationCombiEC
	{
		Linear,
		Envelope,
		True
	}
}
