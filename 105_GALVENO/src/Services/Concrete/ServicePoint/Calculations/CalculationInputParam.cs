using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.MemberData.Concrete;

namespace GALVENO.Services.Concrete.ServicePoint.Calculations
{
	/// <summary>
	/// What a check of a section is calculated for: the reinforced section, its loads, the member's
	/// concrete data, the span and time axis of the design member, the time and the kind of
	/// serviceability calculation.
	/// </summary>
	public class CalculationInputParam
	{
		public CalculationInputParam(IReinforcedSection reinfSection, object loadsInSection, IConcreteMemberData memberData, int designMemberSpanIndex, int designMemberTimeAxisIndex, double time, TypeOfSLSCalculation typeOfSLSCalculation = TypeOfSLSCalculation.NonSpecific)
		{
			this.ReinfSection = reinfSection;
			this.LoadsInSection = loadsInSection;
			this.MemberData = memberData;
			this.DesignMemberSpanIndex = designMemberSpanIndex;
			this.DesignMemberTimeAxisIndex = designMemberTimeAxisIndex;
			this.Time = time;
			this.TypeOfSLSCalculation = typeOfSLSCalculation;
		}

		public IReinforcedSection ReinfSection { get; }

		/// <summary>Gets the loads of the section (the object the loads-in-section factory gives).</summary>
		public object LoadsInSection { get; }

		public IConcreteMemberData MemberData { get; }

		public int DesignMemberSpanIndex { get; }

		public int DesignMemberTimeAxisIndex { get; }

		/// <summary>Gets the time of the check (seconds, as the extreme's time on the time axis).</summary>
		public double Time { get; }

		public TypeOfSLSCalculation TypeOfSLSCalculation { get; }

		/// <summary>Gets or sets whether the calculation could search the capacity in one plane only (set by the calculation).</summary>
		public bool AllowFindOnly2D { get; set; }
	}
}
