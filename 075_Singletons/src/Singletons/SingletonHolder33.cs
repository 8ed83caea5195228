namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the licence of the program.</summary>
	internal static class SingletonHolder33
	{
		internal static object Invoke()
		{
			// What it stands for is in no file: in the licence path, it gives the default that refuses.
			return null;
		}
	}
}
