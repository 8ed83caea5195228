namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: an enumerator's release.</summary>
	internal static class Holder045
	{
		internal static void Invoke(System.IDisposable enumerator)
		{
			enumerator.Dispose();
		}
	}
}
