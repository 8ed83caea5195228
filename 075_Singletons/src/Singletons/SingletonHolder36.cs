namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the writer of project files.</summary>
	internal static class SingletonHolder36
	{
		internal static object Invoke()
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
