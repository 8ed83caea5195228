namespace SyneLin.OpenModel.Loading
{
	public enum VariableType
	{
		Standard,
		Exclusive,
		Together,
		Fixed
	}
}
