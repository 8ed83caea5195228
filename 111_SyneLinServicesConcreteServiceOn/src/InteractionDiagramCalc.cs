/*
 * Derives a creep value for one cross-section component from the nonlinear-analysis strain
 * settings and selects calculation, model-creator and member-data services by country code. The
 * creep method reads either design-code rules or a user curve of (creep, strain) points; the three
 * selectors return null for codes they do not handle.
 */
using System;
using System.Windows;
using GALVENO;
using CI.Math;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Draw;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Setup;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material.ECEN;

namespace SyneLin.Services.Concrete.ServiceOne
{
    public class InteractionDiagramCalc
    {
		public InteractionDiagramCalc()
		{
		}

		private static readonly Guid ResInteractionDiagramGUID = new Guid("465FEF82-3138-46E8-A063-1E038D754648");

		internal double CalculateCreep(ICreepAndShrinkageCoeffCalculator calc, IAnalysisModelSetupNLA setupNLA, ICrossSection css, int compInx, IComponentCreepCoefficientDataItem dataItem)
		{
			double creep = 0;
			// The curve is looked up by the strain range (max minus min), not by either limit
			// alone.
			double strain = setupNLA.MaxConcreteStrainZ - setupNLA.MinConcreteStrainZ;
			// On the design-code path, only ECEN concrete materials give a nonzero creep, scaled
			// by ConcreteStrainDuration.
			if (dataItem.InputValueType == InputValueType.MaterialDesignCodeProperty)
			{
				var material = css.Components[compInx].Material as IMatConcreteECEN;
				if (material != null)
				{
					creep = setupNLA.ConcreteStrainDuration * calc.CalculateDesingValueCreepFromDesignCode(compInx, Math.Abs(setupNLA.MaxConcreteStrainZ), Math.Abs(setupNLA.MinConcreteStrainZ), 0, dataItem.Moment);
				}
				else
				{
					creep = 0;
				}
			}
			else
			{
				// A null or empty curve leaves creep at 0.
				if (dataItem.FunctionPoints != null)
				{
					if (dataItem.FunctionPoints.Count > 0)
					{
						// Walks the points in stored order, comparing Y with the strain within
						// 0.001: an exact match returns its X, and a first point above the strain
						// returns its X.
						for (int firstIndex = 0; firstIndex < dataItem.FunctionPoints.Count; firstIndex++)
						{
							Point point = dataItem.FunctionPoints[firstIndex];
							if (point.Y.Equals(strain, 0.001))
							{
								creep = point.X;
								break;
							}

							if (firstIndex == 0)
							{
								if (point.Y.IsGreater(strain, 0.001))
								{
									creep = point.X;
									break;
								}

								continue;
							}

							Point previous = dataItem.FunctionPoints[firstIndex - 1];
							if (previous.Y.IsLesser(strain, 0.001) && point.Y.IsGreater(strain, 0.001))
							{
								// Linear interpolation between neighbours, e.g. (1, 0.002) and (2,
								// 0.004) with strain 0.003 gives ratio 0.5 and creep 1.5.
								double ratio = (strain - previous.Y) / (point.Y - previous.Y);
								creep = previous.X + ratio * (point.X - previous.X);
								break;
							}

							// A strain above every point falls through to the last point's X.
							if (firstIndex == dataItem.FunctionPoints.Count - 1)
							{
								creep = point.X;
							}
						}
					}
				}
			}
			return creep;
		}

		private IConcSectionCalcService GetCalculationController(CountryCode code)
		{
			// Only EC2 gets a calculation controller; every other code gets null.
			if (code == CountryCode.EC2)
			{
				return CalculationFactory.Get();
			}
			return null;
		}

		private IModelCreatorFactory GetModelCreatorFactory(CountryCode code, ICalculationSetup calculationSetup)
		{
			if (code == CountryCode.EC2)
			{
				return new GALVENO.Services.Draw.CalculationToModel(calculationSetup);
			}
			// EC2 and SIA262 each get their own model creator; any other code gets null.
			if (code != CountryCode.SIA262)
			{
				return null;
			}
			return new GALVENO.Services.Draw.SriCalculationToModel(calculationSetup);
		}

		private IConcreteMemberData GetConcreteMemberData(CountryCode code)
		{
			if (code == CountryCode.EC2)
			{
				return CIConcreteMemberDataFactory.Get();
			}
			if (code != CountryCode.SIA262)
			{
				return null;
			}
			return SiaConcreteMemberDataFactory.Get();
		}
	}
}
