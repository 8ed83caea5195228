namespace PrideZa.Plugin
{
	using System.Threading.Tasks;

	/// <summary>
	/// The link's side of the hosting: it starts the application and serves it the link's
	/// <see cref="IApplicationBIM"/>.
	/// </summary>
	public interface IBIMPluginHosting
	{
		event ISEventHandler AppStatusChanged;

		/// <summary>The application's status changed (<see cref="AppStatusChanged"/>).</summary>
		event ISEventHandler AppStatusChange;

		IApplicationBIM Service { get; }

		Task RunAsync(string id, string workingDirectory);
	}
}
