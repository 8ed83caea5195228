namespace PrideZa.ConnectionBasicTypes.Data
{
	public enum ThreadType
	{
	}
}
