namespace PrideZa.ConnectionBasicTypes.Data
{
	public enum CheckOutcome
	{
		NotVerified,
		Fail
	}
}
