namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the licence's values.</summary>
	internal static class StaticHolder067
	{
		internal static object Invoke(object licence)
		{
			// What it stands for is in no file: in the licence path, it gives the default that refuses.
			return null;
		}
	}
}
