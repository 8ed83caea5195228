using CI.CalcServices.Servises.ConcSectionCalcService.Ec2;
using CI.Common;
using CI.ProjectData;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Setup.Concrete.Ec2;

namespace GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2
{
	/// <summary>
	/// The points of a reinforced section's interaction diagram by EN 1992-1-1 (6.1), for its export:
	/// in the N-My plane, the normal force a step of the setup's <see cref="IConcSetupECEN.InteractionDiagramDivision"/>
	/// apart, at the design values of the persistent and transient design situations and at those of
	/// the accidental ones (the setup's γc, γs and αcc).
	/// </summary>
	public class CalculateDiagramPointsEC2 : ICheck
	{
		private readonly IConcSetupECEN setup;

		public CalculateDiagramPointsEC2(IConcSetupECEN setup, IProjectDataConcreteEc2 projectDataConcrete, IProjectData projectData, IReinforcedSectModelFactory modelFactory)
		{
			this.setup = setup;
			this.ProjectDataConcrete = projectDataConcrete;
			this.ProjectData = projectData;
			this.ModelFactory = modelFactory;
		}

		public IProjectDataConcreteEc2 ProjectDataConcrete { get; }

		public IProjectData ProjectData { get; }

		public IReinforcedSectModelFactory ModelFactory { get; }

		public IResultCheckBase Calculate(CalculationInputParam param)
		{
			var codeSetup = this.setup as ConcSetupEc2 ?? new ConcSetupEc2();
			var result = new ResDiagramPoints();
			bool userDefined = false;
			double gammaC = 0.0, gammaS = 0.0;
			codeSetup.GetPersistentMaterialFactors(ref userDefined, ref gammaC, ref gammaS);
			AddPoints(result.PermanentForces, param, codeSetup, gammaC, gammaS);
			codeSetup.GetAccidentalMaterialFactors(ref userDefined, ref gammaC, ref gammaS);
			AddPoints(result.AccidentalForces, param, codeSetup, gammaC, gammaS);

			// The points are searched in the N-My plane only.
			param.AllowFindOnly2D = true;
			return result;
		}

		private static void AddPoints(System.Collections.Generic.List<ResultDiagramCapacityUltimaLimitMoments> points, CalculationInputParam param, ConcSetupEc2 setup, double gammaC, double gammaS)
		{
			foreach (var (n, mu1, mu2) in ConcSectionCalcServiceEc2.InteractionPointsNMy(param.ReinfSection, setup, setup.AlphaCc, gammaC, gammaS, setup.InteractionDiagramDivision))
			{
				points.Add(new ResultDiagramCapacityUltimaLimitMoments
				{
					Fu = new InternalForce(n, 0, 0, 0, mu1, mu2),
					Fu1 = new InternalForce(n, 0, 0, 0, mu1, 0),
					Fu2 = new InternalForce(n, 0, 0, 0, mu2, 0),
				});
			}
		}
	}
}
