namespace PrideZa.Plugin.Grpc
{
	/// <summary>
	/// Sets a check application's channel going: the communicator connects under the id of the
	/// program that started it, on the port that program gave.
	/// </summary>
	public static class GrpcClientService
	{
		public static void InitializeGrpcClient(IGrpcCommunicator communicator, string clientId, int port)
		{
			communicator.Connect(clientId, port);
			_ = communicator.StartAsync();
		}
	}
}
