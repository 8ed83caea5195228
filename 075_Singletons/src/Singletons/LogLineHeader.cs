namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the program.</summary>
	internal static class LogLineHeader
	{
		internal static System.Windows.Application Get()
		{
			return System.Windows.Application.Current;
		}

		internal static System.Windows.Application c949c1f9717b25ab294829b24496140f0()
		{
			return System.Windows.Application.Current;
		}
	}
}
