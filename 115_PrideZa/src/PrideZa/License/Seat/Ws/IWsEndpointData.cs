namespace PrideZa.License.Seat.Ws
{
	/// <summary>
	/// Where a licence web service is: its name, address and port.
	/// </summary>
	public interface IWsEndpointData
	{
		string Name { get; }

		string Url { get; }

		int Port { get; }
	}
}
