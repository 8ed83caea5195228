namespace CI.Common.MultiMethods
{
	/// <summary>
	/// Plain delegates of the multi-method code.
	/// </summary>
	public static class Delegates
	{
		/// <summary>Does something with an item.</summary>
		public delegate void Action<in T>(T item);
	}
}
