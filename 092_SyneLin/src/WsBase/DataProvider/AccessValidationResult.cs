namespace SyneLin.WsBase.DataProvider
{
	/// <summary>The licence's answer to a service's use (<see cref="AccessValidatedServiceBase.NotifyServiceUse"/>).</summary>
	public enum AccessValidationResult
	{
		OK,
		Refused
	}
}
