namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the path of the file the input's data names.</summary>
	internal static class Holder020
	{
		internal static string Invoke(object file)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
