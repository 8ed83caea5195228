using System.Linq;
using CI.CalcServices.Servises.ConcSectionCalcService.Ec2;
using CI.ProjectData;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Results;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Setup;

namespace GALVENO.Services.Concrete.ServicePoint.Calculations
{
	/// <summary>
	/// The calculations of the chosen sections by EN 1992-1-1: a section carries an extreme where
	/// its capacity check value under each ULS combination of the extreme is within the setup's limit check value (6.1).
	/// </summary>
	public class ConcreteCalcManagerEC2 : ConcreteCalcManager
	{
		public ConcreteCalcManagerEC2(ICalculationSetup concreteSetup, IReinforcedSectModelFactory modelFactory, IMatDiagramConcreteParam concreteParam, ISectionSelection sectionSelection, SingleCheckProjectResults projectResults, IProjectData projectData, IProjectDataConcrete projectDataConcrete, ReinforcedSectModelCache modelCache, bool designAvailable, bool checksInGrcsAvailable, bool necessaryRebuildProject, bool rebuildRibbonButtonEnabled)
			: base(concreteSetup, modelFactory, concreteParam, sectionSelection, projectResults, projectData, projectDataConcrete, modelCache, designAvailable, checksInGrcsAvailable, necessaryRebuildProject, rebuildRibbonButtonEnabled)
		{
		}

		protected override bool SectionCarries(IReinforcedSection reinfSection, ISectionExtremeBase extreme)
		{
			return ConcSectionCalcServiceEc2.UltimateCheckValues(reinfSection, extreme, this.ConcreteSetup).All(v => v <= ((this.ConcreteSetup as GALVENO.Services.Setup.Concrete.Ec2.ConcSetupEc2)?.LimitCheckValue ?? 1.0));
		}
	}
}
