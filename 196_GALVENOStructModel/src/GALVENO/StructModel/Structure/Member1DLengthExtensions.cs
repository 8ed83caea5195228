using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The lengths of a member and of its elements, measured along their geometry.
	/// </summary>
	public static class Member1DLengthExtensions
	{
		/// <summary>Gets the length of the member's polyline.</summary>
		public static double Length(this IMember1D member)
		{
			return member.Geometry.Length();
		}

		/// <summary>Gets the length of the element's segment.</summary>
		public static double Length(this IElement1D element)
		{
			return element.Segment.Length();
		}
	}
}
