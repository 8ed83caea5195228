using System.Collections.Generic;
using GALVENO.Services.Concrete;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// The concrete data of a checked member: its kind, the relative humidity of its surroundings,
	/// for a slab how it carries its load, and its time axes.
	/// </summary>
	public interface IConcreteMemberData
	{
		/// <summary>Gets or sets the kind of the member.</summary>
		MemberType MemberType { get; set; }

		/// <summary>Gets the relative humidity of the surroundings, as a fraction (0.5 is 50 %; the reports show it in percent).</summary>
		double RelativeHumidity { get; }

		/// <summary>Gets or sets how a slab carries its load.</summary>
		TwoWaySlabType TwoWaySlabType { get; set; }

		/// <summary>Gets the time axes of the member (a staged section names its own by index).</summary>
		IList<ITimeAxis> TimeAxisList { get; }

		/// <summary>Gets the time axis at the index, or null where there is none.</summary>
		ITimeAxis GetTimeAxis(int index);

		/// <summary>
		/// Gets the beam data of the span at the index (a copy of it where <paramref name="copy"/> is set),
		/// or null where the member has no such span.
		/// </summary>
		object GetBeamData(int spanIndex, bool copy);

		/// <summary>Gets the column data of the span at the index, or null where the member has no such span.</summary>
		IColumnData GetColumnData(int spanIndex);

		/// <summary>Gets the calculation setup of the member: which checks run on it.</summary>
		IMemberDataCalculationSetup GetCalculationSetup();

		/// <summary>Gives a copy of the member data (the copy a check member's copy takes).</summary>
		object Clone();
	}
}
