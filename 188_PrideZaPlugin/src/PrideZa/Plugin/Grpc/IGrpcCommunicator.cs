namespace PrideZa.Plugin.Grpc
{
	using System.Threading.Tasks;

	/// <summary>
	/// One end of the gRPC channel between two processes: it connects to the other end on a port,
	/// hands each message that arrives to the handler registered under its name, and sends messages
	/// to the other end's handlers.
	/// </summary>
	public interface IGrpcCommunicator
	{
		/// <summary>The id the two ends share (the id of the process that started the session).</summary>
		string ClientId { get; }

		bool IsConnected { get; }

		/// <summary>Completes when the other end is connected.</summary>
		Task ConnectionTask { get; }

		/// <summary>Completes when the session with the other end has ended.</summary>
		Task WaitingTask { get; }

		void Connect(string clientId, int port);

		Task StartAsync();

		void RegisterHandler(string messageName, IGrpcMessageHandler handler);

		/// <summary>Sends the data to the other end's handler of that name and gives back its reply.</summary>
		Task<string> SendMessageAsync(string messageName, string data);
	}
}
