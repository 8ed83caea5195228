using CI.ProjectData;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// What the overall result of a section is made of (<see cref="IResultInSectionProvider.GetOverallResult"/>):
	/// the member's calculation setup (the checks it runs), the project's data, the kind of the
	/// member, and whether the section is staged and holds a tendon.
	/// </summary>
	public class ResultProviderSettings
	{
		/// <summary>
		/// The settings of a section's results. The two last flags are passed false by every caller
		/// and read nowhere, so they change nothing.
		/// </summary>
		public ResultProviderSettings(IMemberDataCalculationSetup calculationSetup, IProjectData projectData, IProjectDataConcrete projectDataConcrete, MemberType memberType, bool isStagedSection, bool existTendon, bool flag1 = false, bool flag2 = false)
		{
			this.CalculationSetup = calculationSetup;
			this.ProjectData = projectData;
			this.ProjectDataConcrete = projectDataConcrete;
			this.MemberType = memberType;
			this.IsStagedSection = isStagedSection;
			this.ExistTendon = existTendon;
		}

		/// <summary>Gets the member's calculation setup (null: every check counts).</summary>
		public IMemberDataCalculationSetup CalculationSetup { get; }

		public IProjectData ProjectData { get; }

		public IProjectDataConcrete ProjectDataConcrete { get; }

		public MemberType MemberType { get; }

		public bool IsStagedSection { get; }

		public bool ExistTendon { get; }

		/// <summary>
		/// Whether the result is of a check that the calculation setup runs for the member: a two-way
		/// slab by its two-way slab switches, any other member by the plain ones. A result of a kind no
		/// switch governs counts.
		/// </summary>
		public bool IsChecked(IResultCheckBase result)
		{
			IMemberDataCalculationSetup setup = this.CalculationSetup;
			if (setup == null || result == null)
			{
				return result != null;
			}

			bool twoWay = (this.MemberType & MemberType.TwoWaySlab) != 0;
			if (result is IResULSResponseEC2)
			{
				return twoWay ? setup.ULSresponseTwoWaySlab : setup.ULSresponse;
			}

			if (result is ResULSDiagramCapacity)
			{
				return twoWay ? setup.ULSdiagramTwoWaySlab : setup.ULSdiagram;
			}

			if (result is IResULSTorsionEC2 || result is IResULSTorsionSIA)
			{
				return setup.ULSTorsion;
			}

			if (result is IResSLSCrackWidthEC2 || result is ResSLSCrackWidthSIA)
			{
				return twoWay ? setup.SLScrackTwoWaySlab : setup.SLScrack;
			}

			if (result is ResSLSStressLimitationEC2)
			{
				return twoWay ? setup.SLSstressLimitationTwoWaySlab : setup.SLSstressLimitation;
			}

			if (result is IResFatigueEC2)
			{
				return twoWay ? setup.FatigueTwoWaySlab : setup.Fatigue;
			}

			if (result is IResFireResistanceOneCombiEC2)
			{
				return twoWay ? setup.FireResistanceTwoWaySlab : setup.FireResistance;
			}

			if (result is ResConcreteCover)
			{
				return twoWay ? setup.DetailingTwoWaySlab : setup.Detailing;
			}

			if (result is IResSLSStiffnessEC2 || result is IResSLSStiffnessSIA)
			{
				return setup.SLSstiffnesses;
			}

			if (result is IResSLSDeflectionEC2)
			{
				return setup.SLSdeflections;
			}

			if (result is IResSLSBrittleFailure)
			{
				return setup.SLSBrittleFailure;
			}

			return true;
		}
	}
}
