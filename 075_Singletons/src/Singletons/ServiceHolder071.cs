namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a writer of a new file.</summary>
	internal static class ServiceHolder071
	{
		internal static System.IO.StreamWriter Invoke(string path)
		{
			return new System.IO.StreamWriter(path);
		}
	}
}
