namespace PrideZa.AppAutomation
{
	/// <summary>
	/// How the application was started: its mode and the port of the gRPC channel to the program
	/// that started it (empty when none).
	/// </summary>
	public interface IApplicationConfig
	{
		ApplicationMode Mode { get; }

		string GrpcPort { get; }
	}
}
