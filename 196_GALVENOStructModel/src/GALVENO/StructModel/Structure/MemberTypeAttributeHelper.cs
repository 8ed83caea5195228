namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Tells how member types (a <see cref="MemberType"/> holds one kind or a set of kinds) relate.
	/// </summary>
	public static class MemberTypeAttributeHelper
	{
		/// <summary>
		/// Returns true when <paramref name="memberType"/> names at least one kind and every kind it names is in <paramref name="set"/>.
		/// </summary>
		public static bool IsSubset(MemberType memberType, MemberType set)
		{
			return memberType != MemberType.NONE && (memberType & set) == memberType;
		}
	}
}
