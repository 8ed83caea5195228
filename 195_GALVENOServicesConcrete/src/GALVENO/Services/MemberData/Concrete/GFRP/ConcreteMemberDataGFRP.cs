using System;
using GALVENO.Services.Concrete.GFRP;

namespace GALVENO.Services.MemberData.Concrete.GFRP
{
	/// <summary>
	/// The concrete data of a member reinforced with GFRP bars.
	/// </summary>
	[Serializable]
	public class ConcreteMemberDataGFRP : ConcreteMemberData, IConcreteMemberDataGFRP
	{
		/// <summary>Gets or sets the exposure classes of the member (XC1 unless set).</summary>
		public IExposureClassesDataGFRP ExposureClassesData { get; set; } = new ExposureClassesDataGFRP(Setup.Concrete.Ec2.ExposureClassEc2.XC1);

		/// <summary>Gets the exposure classes of the member (the name its editor binds to).</summary>
		public IExposureClassesDataGFRP ExposureClasses => this.ExposureClassesData;

		/// <summary>Gets or sets whether the final creep coefficient is worked out by the code or given (<see cref="CreepCoeffInfinity"/>).</summary>
		public InputValue CreepCoeffInfinityValue { get; set; } = InputValue.Calculated;

		/// <summary>Gets or sets the final creep coefficient given by the user.</summary>
		public double CreepCoeffInfinity { get; set; }
	}
}
