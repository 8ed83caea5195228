using GALVENO.StructModel.Structure;

namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// The design data of one concrete member that its sections are checked with.
	/// </summary>
	public interface IConcreteMemberData
	{
		/// <summary>Gets or sets the kind of the member (beam, column, two-way slab ...).</summary>
		MemberType MemberType { get; set; }

		/// <summary>Gets the relative humidity of the member's surroundings.</summary>
		double RelativeHumidity { get; }
	}
}
