namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a source file of the imported model.</summary>
	internal static class StaticHolder054
	{
		internal static string Invoke(System.Collections.Generic.IList<string> files, int index)
		{
			return files[index];
		}
	}
}
