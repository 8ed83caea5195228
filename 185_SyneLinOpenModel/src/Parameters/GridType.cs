namespace SyneLin.OpenModel.Parameters
{
	public enum GridType
	{
		Absolute,
		Relative
	}
}
