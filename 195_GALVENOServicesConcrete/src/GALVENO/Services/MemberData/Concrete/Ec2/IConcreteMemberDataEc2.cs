using System.Collections.Generic;
using GALVENO.Services.Concrete.Ec2;

namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>
	/// Concrete member data checked to EN 1992-1-1.
	/// </summary>
	public interface IConcreteMemberDataEc2 : IConcreteMemberData
	{
		/// <summary>Gets the beam data of the member's spans, one a span.</summary>
		IList<IBeamDataEc2> BeamDataList { get; }

		/// <summary>Gets the column data of the member's spans, one a span.</summary>
		IList<IColumnDataEc2> ColumnDataList { get; }
	}
}
