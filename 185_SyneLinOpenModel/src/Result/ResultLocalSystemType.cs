namespace SyneLin.OpenModel.Result
{
	public enum ResultLocalSystemType
	{
		Local,
		Principle
	}
}
