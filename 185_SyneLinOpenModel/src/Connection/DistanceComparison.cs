namespace SyneLin.OpenModel.Connection
{
	public enum DistanceComparison
	{
		Auto,
		Closer,
		Farther,
		OnFarSide,
		LowerThanDist
	}
}
