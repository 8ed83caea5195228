using System;

namespace SyneLin.ConnectionCalculator
{
	/// <summary>The guard that the code bridges put on the bolt data they read.</summary>
	public static class ObjectExtensions
	{
		/// <summary>The value itself; a missing one (null) is an error of the caller.</summary>
		public static T NotNull<T>(this T value) where T : class
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value), typeof(T).Name + " is missing.");
			return value;
		}
	}
}
