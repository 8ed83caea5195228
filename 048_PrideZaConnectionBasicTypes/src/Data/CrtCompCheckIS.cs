namespace PrideZa.ConnectionBasicTypes.Data
{
	public enum CrtCompCheckIS
	{
	}
}
