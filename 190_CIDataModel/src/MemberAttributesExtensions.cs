namespace CI.DataModel
{
	/// <summary>
	/// The attribute reads of <see cref="IMemberAttributes"/> in the try form.
	/// </summary>
	public static class MemberAttributesExtensions
	{
		/// <summary>Gets the attribute of the type; false where none is attached.</summary>
		public static bool GetAttribute<T>(this IMemberAttributes item, out T attribute)
			where T : class
		{
			attribute = item.GetAttribute<T>();
			return attribute != null;
		}
	}
}
