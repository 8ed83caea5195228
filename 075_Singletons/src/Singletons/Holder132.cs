namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the file the input's data names.</summary>
	internal static class Holder132
	{
		internal static object Invoke(object inputData)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
