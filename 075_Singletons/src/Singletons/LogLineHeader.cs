namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the program.</summary>
	internal static class LogLineHeader
	{
		internal static System.Windows.Application Get()
		{
			return System.Windows.Application.Current;
		}

		internal static System.Windows.Application Invoke()
		{
			return System.Windows.Application.Current;
		}
	}
}
