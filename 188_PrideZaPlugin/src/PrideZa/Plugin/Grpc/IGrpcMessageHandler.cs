namespace PrideZa.Plugin.Grpc
{
	using System.Threading.Tasks;

	/// <summary>
	/// Handles the messages of one name that arrive over the gRPC channel and gives back the reply.
	/// </summary>
	public interface IGrpcMessageHandler
	{
		Task<string> HandleAsync(string data);
	}
}
