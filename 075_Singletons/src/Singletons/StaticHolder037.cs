namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a message with its value.</summary>
	internal static class StaticHolder037
	{
		internal static string Call(string format, object value)
		{
			return string.Format(format, value);
		}
	}
}
