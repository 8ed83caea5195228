namespace Singletons
{
	/// <summary>Holder of 075's start-up program: reads a value of the licence by its key.</summary>
	internal static class AppValueReader
	{
		internal static bool Invoke(object licenceValues, int key, ref object value)
		{
			// What it stands for is in no file: in the licence path, it gives the default that refuses.
			return false;
		}
	}
}
