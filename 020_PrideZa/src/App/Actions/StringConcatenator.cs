namespace App.Actions
{
	/// <summary>
	/// Joins the four texts, in their order.
	/// </summary>
	internal static class StringConcatenator
	{
		internal static string Call(string first, string second, string third, string fourth) => string.Concat(first, second, third, fourth);
	}
}
