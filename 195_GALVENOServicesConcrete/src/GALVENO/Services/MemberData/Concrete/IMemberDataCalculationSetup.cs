using GALVENO.StructModel.Structure;

namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// The calculation setup of a checked member: which checks run, kept in line with the kind of
	/// the member.
	/// </summary>
	public interface IMemberDataCalculationSetup
	{
		/// <summary>Gets the kind of member the setup was last brought in line with.</summary>
		MemberType ActualMemberType { get; }

		/// <summary>Gets how the slab carries its load (a two-way slab).</summary>
		TwoWaySlabType ActualTwoWaySlabType { get; }

		/// <summary>Brings the setup in line with the kind of the member.</summary>
		void UpdateSettingAccMember(MemberType memberType);
	}
}
