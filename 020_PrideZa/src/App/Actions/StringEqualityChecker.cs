using System;

namespace App.Actions
{
	/// <summary>
	/// Whether the two texts are the same.
	/// </summary>
	internal static class StringEqualityChecker
	{
		internal static bool Call(string first, string second) => string.Equals(first, second, StringComparison.Ordinal);
	}
}
