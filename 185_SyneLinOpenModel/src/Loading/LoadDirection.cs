namespace SyneLin.OpenModel.Loading
{
	public enum LoadDirection
	{
		GlobalCoor,
		Local,
		GlobalCoords,
		LocalCoords
	}
}
