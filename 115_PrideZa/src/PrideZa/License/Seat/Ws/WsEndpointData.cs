namespace PrideZa.License.Seat.Ws
{
	/// <summary>
	/// Where a licence web service is: its name, address and port.
	/// </summary>
	public class WsEndpointData : IWsEndpointData
	{
		public WsEndpointData(string name, string url, int port)
		{
			Name = name;
			Url = url;
			Port = port;
		}

		public string Name { get; }

		public string Url { get; }

		public int Port { get; }
	}
}
