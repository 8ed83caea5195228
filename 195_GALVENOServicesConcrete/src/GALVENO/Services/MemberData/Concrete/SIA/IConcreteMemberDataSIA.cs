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

		/// <summary>Gets the member's calculation setup (the one <see cref="IConcreteMemberData.GetCalculationSetup"/> gives).</summary>
		MemberDataCalculationSetup CalculationSetup { get; }

		/// <summary>Gets whether the final creep coefficient is worked out by the code or given.</summary>
		InputValue CreepCoeffInfinityValue { get; }

		/// <summary>Gets or sets the exposure classes of the member's concrete.</summary>
		IExposureClassesDataSIA ExposureClassesData { get; set; }

		/// <summary>Gets the member's redistribution and reduction of its forces (null: none).</summary>
		IReductionRedistributionDataSIA ReductionData { get; }
	}
}
