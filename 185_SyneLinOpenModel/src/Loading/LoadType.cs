namespace SyneLin.OpenModel.Loading
{
	public enum LoadType
	{
		Distributed,
		Projected
	}
}
