namespace Singletons
{
	/// <summary>Holder of 075's start-up program: records where a source file of the imported model came from.</summary>
	internal static class Holder058
	{
		internal static void Invoke(string sourceFile, string filePath)
		{
			// What it stands for is in no file: it has an empty body.
		}
	}
}
