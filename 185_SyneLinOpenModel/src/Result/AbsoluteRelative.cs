namespace SyneLin.OpenModel.Result
{
	public enum AbsoluteRelative
	{
		Absolute,
		Relative
	}
}
