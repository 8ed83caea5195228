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

		/// <summary>Gets whether the ultimate response of the section (strains and stresses under the ULS forces) is checked.</summary>
		bool ULSresponse { get; }

		/// <summary>Gets whether the ultimate response of a two-way slab is checked.</summary>
		bool ULSresponseTwoWaySlab { get; }

		/// <summary>Gets whether the capacity of the section is found from its interaction diagram.</summary>
		bool ULSdiagram { get; }

		/// <summary>Gets whether the capacity of a two-way slab is found from its interaction diagram.</summary>
		bool ULSdiagramTwoWaySlab { get; }

		/// <summary>Gets whether the shear check runs.</summary>
		bool ULSShear { get; }

		/// <summary>Gets whether the shear check of a two-way slab runs.</summary>
		bool ULSShearTwoWaySlab { get; }

		/// <summary>Gets whether the torsion check runs.</summary>
		bool ULSTorsion { get; }

		/// <summary>Gets whether the interaction of shear, torsion and bending is checked.</summary>
		bool ULSInteraction { get; }

		/// <summary>Gets whether the interaction of shear and bending of a two-way slab is checked.</summary>
		bool ULSInteractionTwoWaySlab { get; }

		/// <summary>Gets whether the fatigue check runs.</summary>
		bool Fatigue { get; }

		/// <summary>Gets whether the fatigue check of a two-way slab runs.</summary>
		bool FatigueTwoWaySlab { get; }

		/// <summary>Gets whether the detailing rules are checked.</summary>
		bool Detailing { get; }

		/// <summary>Gets whether the detailing rules of a two-way slab are checked.</summary>
		bool DetailingTwoWaySlab { get; }

		/// <summary>Gets whether the fire resistance check runs.</summary>
		bool FireResistance { get; }

		/// <summary>Gets whether the fire resistance check of a two-way slab runs.</summary>
		bool FireResistanceTwoWaySlab { get; }

		/// <summary>Gets whether the crack width check runs.</summary>
		bool SLScrack { get; }

		/// <summary>Gets whether the crack width check of a two-way slab runs.</summary>
		bool SLScrackTwoWaySlab { get; }

		/// <summary>Gets whether the stress limitation check runs.</summary>
		bool SLSstressLimitation { get; }

		/// <summary>Gets whether the stress limitation check of a two-way slab runs.</summary>
		bool SLSstressLimitationTwoWaySlab { get; }

		/// <summary>Gets whether the stiffnesses of the section are calculated.</summary>
		bool SLSstiffnesses { get; }

		/// <summary>Gets whether the deflections of the member are calculated.</summary>
		bool SLSdeflections { get; }

		/// <summary>Gets whether the check against brittle failure (minimum reinforcement) runs.</summary>
		bool SLSBrittleFailure { get; }

		/// <summary>Gets whether the moment-normal force-curvature diagram of the section is calculated.</summary>
		bool MNKappaDiagram { get; }

		/// <summary>Gets or sets how the deflection of a beam or slab is checked.</summary>
		DeflectionCheckType SLSBeamDeflectionCheck { get; set; }

		/// <summary>Gets whether the shear between the web and the flanges is checked.</summary>
		bool ULSLateralShear { get; }

		/// <summary>Gets whether the concrete cover is checked.</summary>
		bool ConcreteCover { get; }

		/// <summary>Gets whether the creep and shrinkage of the concrete are worked out.</summary>
		bool CreepAndShrinkage { get; }

		/// <summary>Gets whether the characteristics of the cross-section are worked out.</summary>
		bool CrossSectionCharacteristics { get; }

		/// <summary>Gets whether the reinforcement is designed.</summary>
		bool DesignReinforcement { get; }

		/// <summary>Gets whether the initial state of the cross-section is worked out.</summary>
		bool InitialStateOfCrossSection { get; }

		/// <summary>Gets whether the linear stresses are worked out.</summary>
		bool LinearStress { get; }

		/// <summary>Gets whether the long-term losses are worked out.</summary>
		bool LongTermLosses { get; }

		/// <summary>Gets whether the redistribution of moments is checked.</summary>
		bool Redistribution { get; }

		/// <summary>Gets whether the state of the cross-section is worked out.</summary>
		bool StateOfCrossSection { get; }
	}
}
