namespace Singletons
{
	/// <summary>Holder of 075's start-up program: queues work on a dispatcher.</summary>
	internal static class Holder059
	{
		internal static System.Windows.Threading.DispatcherOperation Invoke(System.Windows.Threading.Dispatcher dispatcher, System.Windows.Threading.DispatcherPriority priority, System.Threading.ThreadStart work)
		{
			return dispatcher.BeginInvoke(priority, work);
		}
	}
}
