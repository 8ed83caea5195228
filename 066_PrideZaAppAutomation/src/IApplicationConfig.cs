namespace PrideZa.AppAutomation
{
	/// <summary>
	/// How the application was started: its mode, the id of the program that started it and the
	/// port of the gRPC channel to it (empty when none), and the project folder (and substructure) to
	/// open.
	/// </summary>
	public interface IApplicationConfig
	{
		ApplicationMode Mode { get; }

		string GrpcPort { get; }

		string ClientId { get; }

		string ProjectPath { get; }

		/// <summary>
		/// The id of the substructure to open in the project (the member app's start), or null.
		/// </summary>
		string SubStructureId { get; }
	}
}
