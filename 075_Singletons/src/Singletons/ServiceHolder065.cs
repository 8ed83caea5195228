namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the program's dispatcher.</summary>
	internal static class ServiceHolder065
	{
		internal static System.Windows.Threading.Dispatcher Invoke(System.Windows.Application application)
		{
			return application.Dispatcher;
		}
	}
}
