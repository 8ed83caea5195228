namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a source file of the imported model.</summary>
	internal static class StaticHolder054
	{
		internal static string Invoke(System.Collections.Generic.IList<string> files, int index)
		{
			return files[index];
		}

		internal static string c4b4a9b57e2cf43911d0d352e2916ab93(System.Collections.Generic.IList<string> files, int index)
		{
			return files[index];
		}
	}
}
