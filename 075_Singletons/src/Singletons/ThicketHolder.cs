namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the index of the imported model's last source file.</summary>
	internal static class ThicketHolder
	{
		internal static int Invoke(System.Collections.Generic.IList<string> files)
		{
			return files.Count - 1;
		}
	}
}
