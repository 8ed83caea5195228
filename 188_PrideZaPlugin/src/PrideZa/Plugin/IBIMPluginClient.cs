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

		/// <summary>The other end's service (<see cref="Service"/>).</summary>
		T ApplicationBIM { get; }

		/// <summary>The program at the other end, as its connected service names it; none while none is.</summary>
		BIMPluginApplication Application { get; }

		/// <summary>The program at the other end (<see cref="Application"/>).</summary>
		BIMPluginApplication Agent { get; }

		Task RunAsync(string id);
	}
}
