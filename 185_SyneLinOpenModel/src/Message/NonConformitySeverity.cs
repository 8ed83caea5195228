namespace SyneLin.OpenModel.Message
{
	public enum NonConformitySeverity
	{
		Ok,
		Warning,
		Error
	}
}
