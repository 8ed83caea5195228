namespace PrideZa.ConnectionBasicTypes.Data
{
	public enum DetailingShearForceDirection
	{
		Parallel,
		Perpendicular
	}
}
