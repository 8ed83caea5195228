namespace SyneLin.OpenModel.Result
{
	public enum LoadingType
	{
		LoadCase,
		Combination
	}
}
