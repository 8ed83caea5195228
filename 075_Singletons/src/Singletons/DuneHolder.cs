namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the program's command line.</summary>
	internal static class DuneHolder
	{
		internal static string[] Invoke()
		{
			return System.Environment.GetCommandLineArgs();
		}
	}
}
