using GALVENO.Services.MemberData.Concrete;

namespace GALVENO.Services.Concrete.SectionModel
{
	/// <summary>
	/// What the stress-strain diagram of a section's concrete is taken for: the member's concrete
	/// data, the span of the design member's time axis and the time.
	/// </summary>
	public interface IMatDiagramConcreteParam
	{
		/// <summary>Gets the concrete data of the member.</summary>
		IConcreteMemberData MemberData { get; }

		/// <summary>Gets the index of the design member's time axis.</summary>
		int DesignMemberTimeAxisIndex { get; }

		/// <summary>Gets the time (days).</summary>
		double Time { get; }
	}
}
