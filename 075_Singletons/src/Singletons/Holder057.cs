namespace Singletons
{
	/// <summary>Holder of 075's start-up program: whether the input's data names a file.</summary>
	internal static class Holder057
	{
		internal static bool Invoke(object file)
		{
			// What it stands for is in no file: it gives its type's default.
			return false;
		}
	}
}
