namespace CI.DataModel
{
	/// <summary>
	/// The attribute lookup that callers write with an out argument.
	/// </summary>
	public static class MemberAttributesExtensions
	{
		/// <summary>
		/// Gives the item's attribute of the type; where it has none, the value is null and false comes back.
		/// </summary>
		public static bool GetAttribute<T>(this IMemberAttributes item, out T attribute)
			where T : class
		{
			attribute = item.GetAttribute<T>();
			return attribute != null;
		}
	}
}
