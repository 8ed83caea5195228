namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the program's dispatcher.</summary>
	internal static class ServiceHolder065
	{
		internal static System.Windows.Threading.Dispatcher Invoke(System.Windows.Application application)
		{
			return application.Dispatcher;
		}

		internal static System.Windows.Threading.Dispatcher c4b4a9b57e2cf43911d0d352e2916ab93(System.Windows.Application application)
		{
			return application.Dispatcher;
		}
	}
}
