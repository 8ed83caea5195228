using System;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// The calculation setup of a checked member.
	/// </summary>
	[Serializable]
	public class MemberDataCalculationSetup : PersistentBase, IMemberDataCalculationSetup, SIA.ICalculationSetupSIA, Ec2.ICalculationSetupEc2, GFRP.ICalculationSetupGFRP
	{
		private MemberType actualMemberType;

		private TwoWaySlabType actualTwoWaySlabType;

		private bool uLSresponseFlag;

		private bool uLSresponseTwoWaySlabFlag;

		private bool uLSdiagramFlag;

		private bool uLSdiagramTwoWaySlabFlag;

		private bool uLSShearFlag;

		private bool uLSShearTwoWaySlabFlag;

		private bool uLSTorsionFlag;

		private bool uLSInteractionFlag;

		private bool uLSInteractionTwoWaySlabFlag;

		private bool fatigueFlag;

		private bool fatigueTwoWaySlabFlag;

		private bool detailingFlag;

		private bool detailingTwoWaySlabFlag;

		private bool fireResistanceFlag;

		private bool fireResistanceTwoWaySlabFlag;

		private bool sLScrackFlag;

		private bool sLScrackTwoWaySlabFlag;

		private bool sLSstressLimitationFlag;

		private bool sLSstressLimitationTwoWaySlabFlag;

		private bool sLSstiffnessesFlag;

		private bool sLSdeflectionsFlag;

		private bool sLSBrittleFailureFlag;

		private bool mNKappaDiagramFlag;

		public MemberType ActualMemberType
		{
			get { return actualMemberType; }
			set
			{
				actualMemberType = value;
				NotifyPropertyChanged(nameof(ActualMemberType));
			}
		}

		public TwoWaySlabType ActualTwoWaySlabType
		{
			get { return actualTwoWaySlabType; }
			set
			{
				actualTwoWaySlabType = value;
				NotifyPropertyChanged(nameof(ActualTwoWaySlabType));
			}
		}

		public void UpdateSettingAccMember(MemberType memberType)
		{
			ActualMemberType = memberType;
		}

		/// <summary>Gets or sets whether the ultimate response of the section (strains and stresses under the ULS forces) is checked.</summary>
		public bool ULSresponse
		{
			get { return uLSresponseFlag; }
			set
			{
				uLSresponseFlag = value;
				NotifyPropertyChanged(nameof(ULSresponse));
			}
		}

		/// <summary>Gets or sets whether the ultimate response of a two-way slab is checked.</summary>
		public bool ULSresponseTwoWaySlab
		{
			get { return uLSresponseTwoWaySlabFlag; }
			set
			{
				uLSresponseTwoWaySlabFlag = value;
				NotifyPropertyChanged(nameof(ULSresponseTwoWaySlab));
			}
		}

		/// <summary>Gets or sets whether the capacity of the section is found from its interaction diagram.</summary>
		public bool ULSdiagram
		{
			get { return uLSdiagramFlag; }
			set
			{
				uLSdiagramFlag = value;
				NotifyPropertyChanged(nameof(ULSdiagram));
			}
		}

		/// <summary>Gets or sets whether the capacity of a two-way slab is found from its interaction diagram.</summary>
		public bool ULSdiagramTwoWaySlab
		{
			get { return uLSdiagramTwoWaySlabFlag; }
			set
			{
				uLSdiagramTwoWaySlabFlag = value;
				NotifyPropertyChanged(nameof(ULSdiagramTwoWaySlab));
			}
		}

		/// <summary>Gets or sets whether the shear check runs.</summary>
		public bool ULSShear
		{
			get { return uLSShearFlag; }
			set
			{
				uLSShearFlag = value;
				NotifyPropertyChanged(nameof(ULSShear));
			}
		}

		/// <summary>Gets or sets whether the shear check of a two-way slab runs.</summary>
		public bool ULSShearTwoWaySlab
		{
			get { return uLSShearTwoWaySlabFlag; }
			set
			{
				uLSShearTwoWaySlabFlag = value;
				NotifyPropertyChanged(nameof(ULSShearTwoWaySlab));
			}
		}

		/// <summary>Gets or sets whether the torsion check runs.</summary>
		public bool ULSTorsion
		{
			get { return uLSTorsionFlag; }
			set
			{
				uLSTorsionFlag = value;
				NotifyPropertyChanged(nameof(ULSTorsion));
			}
		}

		/// <summary>Gets or sets whether the interaction of shear, torsion and bending is checked.</summary>
		public bool ULSInteraction
		{
			get { return uLSInteractionFlag; }
			set
			{
				uLSInteractionFlag = value;
				NotifyPropertyChanged(nameof(ULSInteraction));
			}
		}

		/// <summary>Gets or sets whether the interaction of shear and bending of a two-way slab is checked.</summary>
		public bool ULSInteractionTwoWaySlab
		{
			get { return uLSInteractionTwoWaySlabFlag; }
			set
			{
				uLSInteractionTwoWaySlabFlag = value;
				NotifyPropertyChanged(nameof(ULSInteractionTwoWaySlab));
			}
		}

		/// <summary>Gets or sets whether the fatigue check runs.</summary>
		public bool Fatigue
		{
			get { return fatigueFlag; }
			set
			{
				fatigueFlag = value;
				NotifyPropertyChanged(nameof(Fatigue));
			}
		}

		/// <summary>Gets or sets whether the fatigue check of a two-way slab runs.</summary>
		public bool FatigueTwoWaySlab
		{
			get { return fatigueTwoWaySlabFlag; }
			set
			{
				fatigueTwoWaySlabFlag = value;
				NotifyPropertyChanged(nameof(FatigueTwoWaySlab));
			}
		}

		/// <summary>Gets or sets whether the detailing rules are checked.</summary>
		public bool Detailing
		{
			get { return detailingFlag; }
			set
			{
				detailingFlag = value;
				NotifyPropertyChanged(nameof(Detailing));
			}
		}

		/// <summary>Gets or sets whether the detailing rules of a two-way slab are checked.</summary>
		public bool DetailingTwoWaySlab
		{
			get { return detailingTwoWaySlabFlag; }
			set
			{
				detailingTwoWaySlabFlag = value;
				NotifyPropertyChanged(nameof(DetailingTwoWaySlab));
			}
		}

		/// <summary>Gets or sets whether the fire resistance check runs.</summary>
		public bool FireResistance
		{
			get { return fireResistanceFlag; }
			set
			{
				fireResistanceFlag = value;
				NotifyPropertyChanged(nameof(FireResistance));
			}
		}

		/// <summary>Gets or sets whether the fire resistance check of a two-way slab runs.</summary>
		public bool FireResistanceTwoWaySlab
		{
			get { return fireResistanceTwoWaySlabFlag; }
			set
			{
				fireResistanceTwoWaySlabFlag = value;
				NotifyPropertyChanged(nameof(FireResistanceTwoWaySlab));
			}
		}

		/// <summary>Gets or sets whether the crack width check runs.</summary>
		public bool SLScrack
		{
			get { return sLScrackFlag; }
			set
			{
				sLScrackFlag = value;
				NotifyPropertyChanged(nameof(SLScrack));
			}
		}

		/// <summary>Gets or sets whether the crack width check of a two-way slab runs.</summary>
		public bool SLScrackTwoWaySlab
		{
			get { return sLScrackTwoWaySlabFlag; }
			set
			{
				sLScrackTwoWaySlabFlag = value;
				NotifyPropertyChanged(nameof(SLScrackTwoWaySlab));
			}
		}

		/// <summary>Gets or sets whether the stress limitation check runs.</summary>
		public bool SLSstressLimitation
		{
			get { return sLSstressLimitationFlag; }
			set
			{
				sLSstressLimitationFlag = value;
				NotifyPropertyChanged(nameof(SLSstressLimitation));
			}
		}

		/// <summary>Gets or sets whether the stress limitation check of a two-way slab runs.</summary>
		public bool SLSstressLimitationTwoWaySlab
		{
			get { return sLSstressLimitationTwoWaySlabFlag; }
			set
			{
				sLSstressLimitationTwoWaySlabFlag = value;
				NotifyPropertyChanged(nameof(SLSstressLimitationTwoWaySlab));
			}
		}

		/// <summary>Gets or sets whether the stiffnesses of the section are calculated.</summary>
		public bool SLSstiffnesses
		{
			get { return sLSstiffnessesFlag; }
			set
			{
				sLSstiffnessesFlag = value;
				NotifyPropertyChanged(nameof(SLSstiffnesses));
			}
		}

		/// <summary>Gets or sets whether the deflections of the member are calculated.</summary>
		public bool SLSdeflections
		{
			get { return sLSdeflectionsFlag; }
			set
			{
				sLSdeflectionsFlag = value;
				NotifyPropertyChanged(nameof(SLSdeflections));
			}
		}

		/// <summary>Gets or sets whether the check against brittle failure (minimum reinforcement) runs.</summary>
		public bool SLSBrittleFailure
		{
			get { return sLSBrittleFailureFlag; }
			set
			{
				sLSBrittleFailureFlag = value;
				NotifyPropertyChanged(nameof(SLSBrittleFailure));
			}
		}

		/// <summary>Gets or sets whether the moment-normal force-curvature diagram of the section is calculated.</summary>
		public bool MNKappaDiagram
		{
			get { return mNKappaDiagramFlag; }
			set
			{
				mNKappaDiagramFlag = value;
				NotifyPropertyChanged(nameof(MNKappaDiagram));
			}
		}

		private bool crossSectionCharacteristicsFlag;

		/// <summary>Gets or sets whether the characteristics of the cracked and uncracked section are calculated.</summary>
		public bool CrossSectionCharacteristics
		{
			get { return crossSectionCharacteristicsFlag; }
			set
			{
				crossSectionCharacteristicsFlag = value;
				NotifyPropertyChanged(nameof(CrossSectionCharacteristics));
			}
		}

		private bool concreteCoverFlag;

		/// <summary>Gets or sets whether the concrete cover is checked.</summary>
		public bool ConcreteCover
		{
			get { return concreteCoverFlag; }
			set
			{
				concreteCoverFlag = value;
				NotifyPropertyChanged(nameof(ConcreteCover));
			}
		}

		private bool creepAndShrinkageFlag;

		/// <summary>Gets or sets whether the creep and shrinkage coefficients are calculated.</summary>
		public bool CreepAndShrinkage
		{
			get { return creepAndShrinkageFlag; }
			set
			{
				creepAndShrinkageFlag = value;
				NotifyPropertyChanged(nameof(CreepAndShrinkage));
			}
		}

		private bool linearStressFlag;

		/// <summary>Gets or sets whether the linear stresses of the section are calculated.</summary>
		public bool LinearStress
		{
			get { return linearStressFlag; }
			set
			{
				linearStressFlag = value;
				NotifyPropertyChanged(nameof(LinearStress));
			}
		}

		private bool longTermLossesFlag;

		/// <summary>Gets or sets whether the long term losses of the prestress are calculated.</summary>
		public bool LongTermLosses
		{
			get { return longTermLossesFlag; }
			set
			{
				longTermLossesFlag = value;
				NotifyPropertyChanged(nameof(LongTermLosses));
			}
		}

		private bool designReinforcementFlag;

		/// <summary>Gets or sets whether the reinforcement is designed.</summary>
		public bool DesignReinforcement
		{
			get { return designReinforcementFlag; }
			set
			{
				designReinforcementFlag = value;
				NotifyPropertyChanged(nameof(DesignReinforcement));
			}
		}

		private bool initialStateOfCrossSectionFlag;

		/// <summary>Gets or sets whether the initial state of the section is calculated.</summary>
		public bool InitialStateOfCrossSection
		{
			get { return initialStateOfCrossSectionFlag; }
			set
			{
				initialStateOfCrossSectionFlag = value;
				NotifyPropertyChanged(nameof(InitialStateOfCrossSection));
			}
		}

		private bool redistributionFlag;

		/// <summary>Gets or sets whether the redistribution and reduction of the forces is taken.</summary>
		public bool Redistribution
		{
			get { return redistributionFlag; }
			set
			{
				redistributionFlag = value;
				NotifyPropertyChanged(nameof(Redistribution));
			}
		}

		private bool stateOfCrossSectionFlag;

		/// <summary>Gets or sets whether the state of the section is shown.</summary>
		public bool StateOfCrossSection
		{
			get { return stateOfCrossSectionFlag; }
			set
			{
				stateOfCrossSectionFlag = value;
				NotifyPropertyChanged(nameof(StateOfCrossSection));
			}
		}

		private DeflectionCheckType sLSBeamDeflectionCheck;

		/// <summary>Gets or sets how the deflection of a beam is checked.</summary>
		public DeflectionCheckType SLSBeamDeflectionCheck
		{
			get { return sLSBeamDeflectionCheck; }
			set
			{
				sLSBeamDeflectionCheck = value;
				NotifyPropertyChanged(nameof(SLSBeamDeflectionCheck));
			}
		}

		private bool uLSLateralShearFlag;

		/// <summary>Gets or sets whether the shear between the web and the flanges is checked.</summary>
		public bool ULSLateralShear
		{
			get { return uLSLateralShearFlag; }
			set
			{
				uLSLateralShearFlag = value;
				NotifyPropertyChanged(nameof(ULSLateralShear));
			}
		}
	}
}
