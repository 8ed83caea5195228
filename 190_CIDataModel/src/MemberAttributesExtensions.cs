namespace CI.DataModel
{
	/// <summary>
	/// The attribute read of <see cref="IMemberAttributes"/> in the form that tells whether an
	/// attribute is attached.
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
