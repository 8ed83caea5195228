using System.Collections.Generic;
using GALVENO.Services.Concrete.SIA;

namespace GALVENO.Services.MemberData.Concrete.SIA
{
	/// <summary>
	/// Concrete member data checked to the SIA code.
	/// </summary>
	public interface IConcreteMemberDataSIA : IConcreteMemberData
	{
		/// <summary>Gets the beam data of the member's spans, one a span.</summary>
		IList<IBeamDataSIA> BeamDataList { get; }

		/// <summary>Gets the column data of the member's spans, one a span.</summary>
		IList<IColumnDataSIA> ColumnDataList { get; }
	}
}
