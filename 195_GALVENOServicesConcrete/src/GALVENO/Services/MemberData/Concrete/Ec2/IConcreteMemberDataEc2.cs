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

		/// <summary>Gets the member's calculation setup (the one <see cref="IConcreteMemberData.GetCalculationSetup"/> gives).</summary>
		MemberDataCalculationSetup CalculationSetup { get; }

		/// <summary>Gets whether the final creep coefficient is worked out by the code or given.</summary>
		InputValue CreepCoeffInfinityValue { get; }

		/// <summary>Gets the kind of bridge (road or railway) whose fatigue rules of EN 1992-2 apply.</summary>
		TypeOfBridgeEc2 TypeOfBridge { get; }

		/// <summary>Gets the factor kx of the limit crack width (7.3.1(5) of the Estonian annex; 1 unless set).</summary>
		double CoeffKxForWmax { get; }

		/// <summary>Gets the factor λc of a railway bridge's concrete fatigue check (EN 1992-2 annex NN; 1 unless set).</summary>
		double LambdaCannexNN { get; }

		/// <summary>Gets the factor λs of a railway bridge's reinforcement fatigue check (EN 1992-2 annex NN; 1 unless set).</summary>
		double LambdaSannexNN { get; }

		/// <summary>Gets the dynamic factor Φ of a railway bridge (EN 1992-2 annex NN; 1 unless set).</summary>
		double DynamicFactor { get; }

		/// <summary>Gets the factor λs of a road bridge's reinforcement fatigue check (EN 1992-2 annex NN; 1 unless set).</summary>
		double RoadwayLambdaS { get; }

		/// <summary>Gets the damage equivalent impact factor Φfat of a road bridge (EN 1992-2 annex NN; 1 unless set).</summary>
		double FiFatFactor { get; }

		/// <summary>Gets or sets the member's exposure classes (the window copies the project's into a new member).</summary>
		IExposureClassesDataEc2 ExposureClassesData { get; set; }

		/// <summary>Gets or sets the member's tightness class (EN 1992-3), which decides whether the crack widths are checked for it.</summary>
		GALVENO.StructModel.Structure.TightnessClass ClassificationOfTightness { get; set; }

		/// <summary>Gets the member's redistribution and reduction of its forces (null: none).</summary>
		IReductionRedistributionDataEc2 ReductionData { get; }
	}
}
