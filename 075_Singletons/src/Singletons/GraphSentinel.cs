namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a number as text.</summary>
	internal static class GraphSentinel
	{
		internal static string Invoke(ref int value)
		{
			return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
