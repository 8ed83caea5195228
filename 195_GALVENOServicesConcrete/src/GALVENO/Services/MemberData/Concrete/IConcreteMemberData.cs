using GALVENO.StructModel.Structure;

namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// The concrete data of a checked member: its kind, the relative humidity of its surroundings
	/// and, for a slab, how it carries its load.
	/// </summary>
	public interface IConcreteMemberData
	{
		/// <summary>Gets or sets the kind of the member.</summary>
		MemberType MemberType { get; set; }

		/// <summary>Gets the relative humidity of the surroundings (in percent).</summary>
		double RelativeHumidity { get; }

		/// <summary>Gets or sets how a slab carries its load.</summary>
		TwoWaySlabType TwoWaySlabType { get; set; }
	}
}
