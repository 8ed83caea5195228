namespace PrideZa.Plugin
{
	using System.Threading.Tasks;

	/// <summary>
	/// The application's side of the hosting: it connects to the link and reaches the link's
	/// service through it.
	/// </summary>
	public interface IBIMPluginClient<T>
		where T : class
	{
		event ISEventHandler AppStatusChanged;

		AutomationStatus Status { get; }

		T Service { get; }

		Task RunAsync(string id);
	}
}
