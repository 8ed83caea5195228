namespace SyneLin.OpenModel.Loading
{
	public enum TemperatureDirection
	{
		GlobalCoor,
		Local
	}
}
