using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CI.Common;
using GALVENO.Analysis;
using GALVENO.Concrete.Calculations;
using GALVENO.Concrete.Results;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Results;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;

namespace CI.CalcServices.Servises.ConcSectionCalcService.Ec2
{
	/// <summary>
	/// The checks of reinforced sections by EN 1992-1-1. For each extreme of the chosen sections:
	/// <list type="bullet">
	/// <item>the response to each ULS combination (6.1): the plane of strain under the design forces
	/// with the parabola-rectangle concrete (3.1.7 (3.17), fcd = αcc·fck/γc, no tension) and bars
	/// with a horizontal top branch (3.2.7, fyd = fyk/γs), checked against εcu2, εc2 at Figure 6.1's pivot C, and εud;</item>
	/// <item>the capacity for each ULS combination: the factor by which the design forces (the moments
	/// alone where the setup's interaction diagram method keeps N) may grow before a limit strain is
	/// reached, the design forces' share of the resisting ones being the check value;</item>
	/// <item>the crack width under each quasi-permanent combination (7.3.4): the cracked section with
	/// linear concrete in compression (Ecm) where fctm is exceeded, wk = sr,max·(εsm − εcm) against
	/// wmax of Table 7.1N.</item>
	/// </list>
	/// </summary>
	public class ConcSectionCalcServiceEc2 : IConcSectionCalcService
	{
		/// <summary>k1 of (7.11) for bars of high bond.</summary>
		private const double K1 = 0.8;

		/// <summary>kt of (7.9) for long term loading.</summary>
		private const double KtLongTerm = 0.4;

		private static readonly Guid CalculatorGuid = new Guid("6a0f3a52-3f3e-4d8c-9f55-1f3c4b2a9e11");

		public Task Run(ICalculationStatus status, CalculatorManager calculatorManager, SectionSelection sectionSelection, SingleCheckProjectResults results)
		{
			var extremes = sectionSelection.GetExtremes().ToList();
			status?.SetNumStep(extremes.Count);
			var setup = calculatorManager.ConcreteSetup as ConcSetupEc2 ?? new ConcSetupEc2();
			double wmax = MaxCrackWidth((calculatorManager.ProjectDataConcrete as IProjectDataConcreteEc2)?.ExposureClassesData?.MaxExposureClass() ?? ExposureClassEc2.XC1);
			return Task.Run(() =>
			{
				foreach (ISectionExtremeBase extreme in extremes)
				{
					status?.Cancellation?.Token.ThrowIfCancellationRequested();
					foreach (IResultCheckBase result in CheckExtreme(extreme, setup, wmax))
					{
						results.GetResultsInSection(extreme).SetResult(result);
					}

					status?.IncreaseFinishCounter(extreme);
				}
			});
		}

		/// <summary>
		/// The capacity check values (6.1) of a reinforced section under the ULS combinations of an
		/// extreme: the design forces' share of the forces the section resists on their ray.
		/// </summary>
		public static IList<double> UltimateCheckValues(GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection, ISectionExtremeBase extreme, GALVENO.Services.Setup.ICalculationSetup concreteSetup)
		{
			var setup = concreteSetup as ConcSetupEc2 ?? new ConcSetupEc2();
			var model = new SectionFibreModel(reinfSection);
			var section = new SectionMaterials(model, (IMatConcreteECEN)model.Concrete, setup);
			return Loads((extreme as StandardSectionExtreme)?.Setup, CombinationType.ULS, new[] { CombinationType.ULS, CombinationType.Fundamental }, LoadType.Reinforcement).Select(l => section.Capacity(l.Item2, l.Item1).CheckValue).ToList();
		}

		/// <summary>
		/// The points of a reinforced section's interaction diagram in the N-My plane at design
		/// values with the partial factors given (2.4.2.4): for each normal force from the section's
		/// full compression to its full tension, a step apart, the bending moments My it resists
		/// with that force, sagging (Mu1) and hogging (Mu2). A force the section can't carry with no
		/// moment gives no point.
		/// </summary>
		public static List<(double N, double Mu1, double Mu2)> InteractionPointsNMy(GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection, ConcSetupEc2 setup, double alphaCc, double gammaC, double gammaS, double normalForceStep)
		{
			var model = new SectionFibreModel(reinfSection);
			var section = new SectionMaterials(model, (IMatConcreteECEN)model.Concrete, setup, alphaCc, gammaC, gammaS);
			return section.InteractionPointsNMy(normalForceStep);
		}

		/// <summary>wmax of EN 1992-1-1 Table 7.1N for reinforced members (quasi-permanent loading).</summary>
		private static double MaxCrackWidth(ExposureClassEc2 exposureClass)
		{
			return exposureClass <= ExposureClassEc2.XC1 ? 0.4e-3 : 0.3e-3;
		}

		private static IEnumerable<IResultCheckBase> CheckExtreme(ISectionExtremeBase extreme, ConcSetupEc2 setup, double wmax)
		{
			var extremeSetup = (extreme as StandardSectionExtreme)?.Setup;
			var model = new SectionFibreModel(extreme.ReinfSection);
			var concrete = (IMatConcreteECEN)model.Concrete;
			var section = new SectionMaterials(model, concrete, setup);

			var ulsLoads = Loads(extremeSetup, CombinationType.ULS, new[] { CombinationType.ULS, CombinationType.Fundamental }, LoadType.Reinforcement).ToList();
			if (ulsLoads.Count > 0)
			{
				var response = new ResULSResponseEC2 { CalculatorId = CalculatorGuid };
				var capacity = new ResULSDiagramCapacityEC2 { CalculatorId = CalculatorGuid };
				foreach (var (combiType, force) in ulsLoads)
				{
					ResultDiagramCapacityOneCombi capacityOne = section.Capacity(force, combiType);
					capacityOne.CalculatorId = CalculatorGuid;
					capacity.CombiResults.Add(capacityOne);
					ResULSCheckResponseOneCombi responseOne = section.Response(force, combiType, capacityOne.CheckValue);
					responseOne.CalculatorId = CalculatorGuid;
					response.CombiResults.Add(responseOne);
				}

				yield return response;
				yield return capacity;
			}

			var slsLoads = Loads(extremeSetup, CombinationType.SLS_QUASI_PERMANENT, new[] { CombinationType.SLS_QUASI_PERMANENT, CombinationType.QuasiPermanent }, LoadType.SteelStress).ToList();
			if (slsLoads.Count > 0)
			{
				var crackWidth = new ResSLSCrackWidthEC2 { CalculatorId = CalculatorGuid, Check = TypeSLSCrackWidthCheck.CW_w_k, LongCrackWidth = new ResSLSCrackWidthEC2 { CalculatorId = CalculatorGuid, Check = TypeSLSCrackWidthCheck.CW_w_k } };
				foreach (var (combiType, force) in slsLoads)
				{
					ResSLSCrackWidthOneCombiEC2 one = section.CrackWidth(force, combiType, wmax, setup);
					one.CalculatorId = CalculatorGuid;
					crackWidth.CombiResults.Add(one);
					crackWidth.LongCrackWidth.CombiResults.Add(one);
				}

				yield return crackWidth;
			}
		}

		/// <summary>
		/// The forces of the loads of the combinations where the extreme's setup checks their limit
		/// state: of the given kind where the extreme has it, else the general internal forces, else
		/// the combination's own row (InputLoads' load of no kind), not an imperfection or another
		/// part that a view made beside it.
		/// </summary>
		private static IEnumerable<(CombinationType, InternalForce)> Loads(SectionExtremeSetup extremeSetup, CombinationType limitState, CombinationType[] combiTypes, LoadType preferred)
		{
			if (extremeSetup == null || !extremeSetup.IsChecked(limitState))
			{
				yield break;
			}

			foreach (var group in extremeSetup.InputLoads.Where(l => combiTypes.Contains(l.CombiType) && l.LoadImpulse is InternalForce).GroupBy(l => l.CombiType))
			{
				InputLoad load = group.FirstOrDefault(l => l.LoadType == preferred) ?? group.FirstOrDefault(l => l.LoadType == LoadType.InternalForce) ?? group.FirstOrDefault(l => l.LoadType == LoadType.None) ?? group.First();
				yield return (group.Key, (InternalForce)load.LoadImpulse);
			}
		}

		/// <summary>
		/// A section's parts with the design values of their materials, and the calculations on them.
		/// </summary>
		private sealed class SectionMaterials
		{
			private readonly SectionFibreModel model;
			private readonly IMatConcreteECEN concrete;
			private readonly double fcd;
			private readonly double epsCu2;
			private readonly double epsC;
			private readonly MaterialLaw concreteLaw;
			private readonly double[] fyd;
			private readonly double[] epsUd;
			private readonly double[] es;
			private readonly StrainPlaneSolver uls;
			private readonly double forceScale;
			private readonly double lengthScale;
			private readonly bool constantN;
			private readonly double limitCheckValue;

			public SectionMaterials(SectionFibreModel model, IMatConcreteECEN concrete, ConcSetupEc2 setup)
				: this(model, concrete, setup, setup.AlphaCc, setup.GammaC, setup.GammaS)
			{
			}

			public SectionMaterials(SectionFibreModel model, IMatConcreteECEN concrete, ConcSetupEc2 setup, double alphaCc, double gammaC, double gammaS)
			{
				this.model = model;
				this.concrete = concrete;
				this.constantN = setup.InteractionDiagramCheckType == GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethod.NMuMu;
				this.limitCheckValue = setup.LimitCheckValue;
				this.fcd = alphaCc * concrete.Fck / gammaC;
				this.epsCu2 = concrete.GetEcu();
				int count = model.Bars.Count;
				this.fyd = new double[count];
				this.epsUd = new double[count];
				this.es = new double[count];
				var barLaws = new List<MaterialLaw>();
				for (int i = 0; i < count; i++)
				{
					var steel = (IMatReinforcementECEN)model.BarMaterials[i];
					this.fyd[i] = steel.Fyk / gammaS;
					this.epsUd[i] = setup.CoeffEpsudByEpsuk * steel.Epsuk;
					this.es[i] = steel.E;
					barLaws.Add(MaterialLaw.ElasticPlastic(steel.E, this.fyd[i]));
				}

				this.lengthScale = System.Math.Max(model.Vertices.Max(p => p.Y) - model.Vertices.Min(p => p.Y), model.Vertices.Max(p => p.X) - model.Vertices.Min(p => p.X));
				this.forceScale = this.fcd * model.ConcreteArea + model.Bars.Select((b, i) => b.Area * this.fyd[i]).Sum();
				this.epsC = concrete.GetEc();

				// The bilinear diagram (3.1.7 (2), Figure 3.4) is the parabola's form with n = 1: linear to εc3, then fcd.
				this.concreteLaw = MaterialLaw.ParabolaRectangle(this.fcd, this.epsC, concrete.GetConcDiagramType() == ConcDiagramType.Bilinear ? 1.0 : concrete.GetN());
				this.uls = new StrainPlaneSolver(model.ConcreteFibres, this.concreteLaw, model.Bars, barLaws, this.forceScale, this.lengthScale);
			}

			/// <summary>
			/// The capacity on the ray of the design forces (the moments alone where the setup's method
			/// keeps N): the factor λ to the failing forces, 1/λ as the check value.
			/// </summary>
			public ResultDiagramCapacityOneCombi Capacity(InternalForce force, CombinationType combiType)
			{
				var result = new ResULSDiagramCapacityOneCombiEC2 { CombiType = combiType, Fd = force, LimitCheckValue = this.limitCheckValue, Check = GALVENO.Results.Checks.CalculationType.Capacity, CheckMethod = this.constantN ? GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.NMuMuConst : GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.NuMxMy };
				if (System.Math.Abs(force.N) + (System.Math.Abs(force.My) + System.Math.Abs(force.Mz)) / this.lengthScale < 1e-12 * this.forceScale)
				{
					result.Fu = result.Fu1 = force;
					result.CheckValue = 0.0;
					result.Result = CheckResult.OK;
					return result;
				}

				double lo = 0.0, hi = 1.0;
				var loPlane = new PlaneDeformation();
				PlaneDeformation plane = this.Resist(force, hi, loPlane);
				while (plane != null && hi < 1e9)
				{
					lo = hi;
					loPlane = plane;
					hi *= 2.0;
					plane = this.Resist(force, hi, loPlane);
				}

				while (hi - lo > 1e-6 * hi)
				{
					double mid = (lo + hi) / 2.0;
					plane = this.Resist(force, mid, loPlane);
					if (plane != null)
					{
						lo = mid;
						loPlane = plane;
					}
					else
					{
						hi = mid;
					}
				}

				result.Fu = result.Fu1 = this.Grow(force, lo);
				result.CheckValue = lo > 0 ? 1.0 / lo : double.PositiveInfinity;
				result.Result = result.CheckValue <= this.limitCheckValue ? CheckResult.OK : CheckResult.NotOk;
				return result;
			}

			/// <summary>The plane of strain under the design forces and the strains and stresses it gives, against their limits.</summary>
			public ResULSCheckResponseOneCombi Response(InternalForce force, CombinationType combiType, double capacityCheckValue)
			{
				var result = new ResULSResponseOneCombiEC2 { CombiType = combiType, Fd = force, LimitCheckValue = this.limitCheckValue, Check = GALVENO.Results.Checks.CalculationType.Response };
				PlaneDeformation plane = this.uls.Solve(force, new PlaneDeformation());
				if (plane == null)
				{
					// No plane carries the forces: the section fails, by as much as its capacity says.
					result.CheckValue = System.Math.Max(capacityCheckValue, 1.0);
					result.Result = CheckResult.NotOk;
					return result;
				}

				result.PlaneDeformation = plane;
				var concreteLaw = this.concreteLaw;
				int index = 1;
				foreach (var vertex in this.model.Vertices)
				{
					double strain = StrainPlaneSolver.Strain(plane, vertex.X, vertex.Y);
					result.ComponentResults.Add(new ResultPolygonComponent { PointIndex = index++, Point2D = vertex, Strain = strain, Stress = concreteLaw.Stress(strain), LimStrain = -this.epsCu2, LimStress = -this.fcd, CompModelAttribute = CssCompModelAttribute.Concrete });
				}

				for (int i = 0; i < this.model.Bars.Count; i++)
				{
					SectionFibre bar = this.model.Bars[i];
					double strain = StrainPlaneSolver.Strain(plane, bar.Y, bar.Z);
					double sign = strain < 0 ? -1.0 : 1.0;
					result.ComponentResults.Add(new ResultReinforcementComponent { PointIndex = i + 1, Id = 20000 + this.model.BarIds[i], Point2D = new System.Windows.Point(bar.Y, bar.Z), Strain = strain, Stress = MaterialLaw.ElasticPlastic(this.es[i], this.fyd[i]).Stress(strain), LimStrain = sign * this.epsUd[i], LimStress = sign * this.fyd[i], Diameter = bar.Diameter, Area = bar.Area, CompModelAttribute = CssCompModelAttribute.Reinforcement });
				}

				result.CheckValue = result.ComponentResults.Max(c => c.Strain / c.LimStrain);

				// 6.1 (6), Figure 6.1: the strain at (1 - εc2/εcu2)·h from the most compressed edge against εc2 (εc3).
				double minStrain = this.model.Vertices.Min(v => StrainPlaneSolver.Strain(plane, v.X, v.Y));
				double maxStrain = this.model.Vertices.Max(v => StrainPlaneSolver.Strain(plane, v.X, v.Y));
				result.CheckValue = System.Math.Max(result.CheckValue, -(minStrain + (1.0 - this.epsC / this.epsCu2) * (maxStrain - minStrain)) / this.epsC);
				result.Result = result.CheckValue <= this.limitCheckValue ? CheckResult.OK : CheckResult.NotOk;
				return result;
			}

			/// <summary>The crack width under the forces (EN 1992-1-1 7.3.4).</summary>
			public ResSLSCrackWidthOneCombiEC2 CrackWidth(InternalForce force, CombinationType combiType, double wmax, ConcSetupEc2 setup)
			{
				var result = new ResSLSCrackWidthOneCombiEC2 { CombiType = combiType, Fd = force, Check = GALVENO.Results.Checks.CalculationType.CrackWidth, TypeCheck = TypeSLSCrackWidthCheck.CW_w_k, LimResultValue = wmax, LimitCheckValue = this.limitCheckValue, K1 = K1, K3 = setup.Coeff_7_3_4_K3, K4 = setup.Coeff_7_3_4_K4, Kt = KtLongTerm };
				double ecm = this.concrete.Ecm, fctm = this.concrete.Fctm;
				var elasticBars = this.es.Select(e => MaterialLaw.Linear(e, true)).ToList();

				// Uncracked: the concrete carries tension; the section cracks where fctm is exceeded.
				var uncracked = new StrainPlaneSolver(this.model.ConcreteFibres, MaterialLaw.Linear(ecm, true), this.model.Bars, elasticBars, this.forceScale, this.lengthScale).Solve(force, new PlaneDeformation());
				double sigmaCt = uncracked == null ? double.PositiveInfinity : this.model.Vertices.Max(v => ecm * StrainPlaneSolver.Strain(uncracked, v.X, v.Y));
				if (sigmaCt <= fctm)
				{
					result.CrackedCrossSection = false;
					result.Result = CheckResult.OK;
					return result;
				}

				result.CrackedCrossSection = true;
				PlaneDeformation plane = new StrainPlaneSolver(this.model.ConcreteFibres, MaterialLaw.Linear(ecm, false), this.model.Bars, elasticBars, this.forceScale, this.lengthScale).Solve(force, uncracked ?? new PlaneDeformation());
				if (plane == null)
				{
					result.CheckValue = double.PositiveInfinity;
					result.Result = CheckResult.NotOk;
					return result;
				}

				result.Extremes = this.PointsUnder(plane, MaterialLaw.Linear(ecm, false), elasticBars);

				// Depths along the direction of the strain's growth (from the compressed edge to the tensioned one).
				double gradient = System.Math.Sqrt(plane.EpsY * plane.EpsY + plane.EpsZ * plane.EpsZ);
				bool bending = gradient > 1e-12;
				double uy = bending ? plane.EpsY / gradient : 0.0, uz = bending ? plane.EpsZ / gradient : -1.0;
				Func<double, double, double> depth = (y, z) => y * uy + z * uz;
				double sMin = this.model.Vertices.Min(v => depth(v.X, v.Y)), sMax = this.model.Vertices.Max(v => depth(v.X, v.Y));
				double h = sMax - sMin;
				var tension = Enumerable.Range(0, this.model.Bars.Count).Where(i => StrainPlaneSolver.Strain(plane, this.model.Bars[i].Y, this.model.Bars[i].Z) > 0).ToList();
				if (tension.Count == 0)
				{
					result.Result = CheckResult.OK;
					return result;
				}

				double eps1 = StrainPlaneSolver.Strain(plane, 0, 0) + gradient * sMax;
				double eps2 = System.Math.Max(0.0, StrainPlaneSolver.Strain(plane, 0, 0) + gradient * sMin);
				double x = bending ? System.Math.Min(System.Math.Max(-StrainPlaneSolver.Strain(plane, 0, 0) / gradient - sMin, 0.0), h) : 0.0;
				double asTension = tension.Sum(i => this.model.Bars[i].Area);

				// d of Figure 7.1: the depth of the bars at the tensioned face (a tie's other face has its own), not of every bar in tension.
				var faceBars = tension.Where(i => depth(this.model.Bars[i].Y, this.model.Bars[i].Z) >= (sMin + sMax) / 2.0 - 1e-9 * h).ToList();
				if (faceBars.Count == 0)
				{
					faceBars = tension;
				}

				double d = faceBars.Sum(i => this.model.Bars[i].Area * depth(this.model.Bars[i].Y, this.model.Bars[i].Z)) / faceBars.Sum(i => this.model.Bars[i].Area) - sMin;
				double hcEff = System.Math.Min(2.5 * (h - d), System.Math.Min((h - x) / 3.0, h / 2.0));
				if (!bending)
				{
					hcEff = System.Math.Min(2.5 * (h - d), h / 2.0);
				}

				double edge = sMax - hcEff;
				double acEff = this.model.ConcreteFibres.Where(f => depth(f.Y, f.Z) >= edge).Sum(f => f.Area);
				var effective = tension.Where(i => depth(this.model.Bars[i].Y, this.model.Bars[i].Z) >= edge).ToList();
				if (effective.Count == 0)
				{
					effective = tension;
				}

				double asEff = effective.Sum(i => this.model.Bars[i].Area);
				double rho = asEff / acEff;
				int decisive = tension.OrderByDescending(i => StrainPlaneSolver.Strain(plane, this.model.Bars[i].Y, this.model.Bars[i].Z)).First();
				double esDecisive = this.es[decisive];
				double sigmaS = esDecisive * StrainPlaneSolver.Strain(plane, this.model.Bars[decisive].Y, this.model.Bars[decisive].Z);
				double alphaE = esDecisive / ecm;
				double epsDiff = System.Math.Max((sigmaS - KtLongTerm * fctm / rho * (1.0 + alphaE * rho)) / esDecisive, 0.6 * sigmaS / esDecisive);

				// The equivalent diameter (7.12) and the cover of the tensioned bars to the tensioned face.
				double phi = effective.Sum(i => this.model.Bars[i].Diameter * this.model.Bars[i].Diameter) / effective.Sum(i => this.model.Bars[i].Diameter);
				double cover = effective.Min(i => sMax - depth(this.model.Bars[i].Y, this.model.Bars[i].Z) - this.model.Bars[i].Diameter / 2.0);
				double k2 = (eps1 + eps2) / (2.0 * eps1);

				// The bars lie farther apart than 5(c + φ/2): (7.14) instead of (7.11).
				var across = effective.Select(i => this.model.Bars[i].Y * -uz + this.model.Bars[i].Z * uy).OrderBy(v => v).ToList();
				double spacing = across.Zip(across.Skip(1), (a, b) => b - a).DefaultIfEmpty(0.0).Max();
				double srMax = spacing > 5.0 * (cover + phi / 2.0)
					? 1.3 * (h - x)
					: setup.Coeff_7_3_4_K3 * cover + K1 * k2 * setup.Coeff_7_3_4_K4 * phi / rho;
				double wk = srMax * epsDiff;

				result.As = asTension;
				result.Xu = x;
				result.Hceff = hcEff;
				result.D = d;
				result.Aceff = acEff;
				result.Aseff = asEff;
				result.Ros_eff = rho;
				result.EpssmMinusEpscm = epsDiff;
				result.K2 = k2;
				result.C = cover;
				result.Eps1 = eps1;
				result.Eps2 = eps2;
				result.Fi = phi;
				result.Sigmas_max = sigmaS;
				result.Sr_max = srMax;
				result.SrMaxAcc_7_11 = spacing <= 5.0 * (cover + phi / 2.0);
				result.Plane = plane;
				result.ResultValue = wk;
				result.CheckValue = wk / wmax;
				result.Result = result.CheckValue <= this.limitCheckValue ? CheckResult.OK : CheckResult.NotOk;
				return result;
			}

			/// <summary>The strains and stresses under a plane of strain in the concrete's vertices (its one polygon's fibres) and in the bars.</summary>
			private ExtremeResultsOnCSS PointsUnder(PlaneDeformation plane, MaterialLaw concreteLaw, IList<MaterialLaw> barLaws)
			{
				var result = new ExtremeResultsOnCSS { PlaneDeformation = plane };
				var fibres = this.model.Vertices.Select((v, i) => (IResultCheckPoint)new ResultCheckPoint { PointIndex = i + 1, Point2D = v, Strain = StrainPlaneSolver.Strain(plane, v.X, v.Y), Stress = concreteLaw.Stress(StrainPlaneSolver.Strain(plane, v.X, v.Y)) }).ToList();
				result.ComponentResults.Add(new ResultPolygonComponent { CompModelAttribute = CssCompModelAttribute.Concrete, Eps = fibres });
				for (int i = 0; i < this.model.Bars.Count; i++)
				{
					SectionFibre bar = this.model.Bars[i];
					double strain = StrainPlaneSolver.Strain(plane, bar.Y, bar.Z);
					result.ComponentResults.Add(new ResultReinforcementComponent { PointIndex = i + 1, Id = 20000 + this.model.BarIds[i], Point2D = new System.Windows.Point(bar.Y, bar.Z), Strain = strain, Stress = barLaws[i].Stress(strain), Diameter = bar.Diameter, Area = bar.Area, CompModelAttribute = CssCompModelAttribute.Reinforcement });
				}

				return result;
			}

			/// <summary>The interaction diagram's points in the N-My plane, the normal force a step apart (20 steps where none is given).</summary>
			public List<(double N, double Mu1, double Mu2)> InteractionPointsNMy(double normalForceStep)
			{
				double barsForce = this.model.Bars.Select((b, i) => b.Area * this.fyd[i]).Sum();
				double nCompression = -(this.fcd * this.model.ConcreteArea + barsForce);
				double nTension = barsForce;
				double step = normalForceStep > 0 ? normalForceStep : (nTension - nCompression) / 20.0;
				var points = new List<(double, double, double)>();
				for (double n = nCompression; n <= nTension + 1e-9 * step; n += step)
				{
					PlaneDeformation plane = this.Resist(new InternalForce(n, 0, 0, 0, 0, 0), 1.0, new PlaneDeformation());
					if (plane == null)
					{
						continue;
					}

					points.Add((n, this.MomentCapacity(n, 1.0, plane), -this.MomentCapacity(n, -1.0, plane)));
				}

				return points;
			}

			/// <summary>The greatest moment My of the given sign that the section resists together with the normal force, its plane under N alone given.</summary>
			private double MomentCapacity(double n, double sign, PlaneDeformation nPlane)
			{
				double lo = 0.0, hi = 0.01 * this.forceScale * this.lengthScale;
				PlaneDeformation loPlane = nPlane;
				PlaneDeformation plane = this.Resist(new InternalForce(n, 0, 0, 0, sign * hi, 0), 1.0, loPlane);
				while (plane != null && hi < 1e9 * this.forceScale * this.lengthScale)
				{
					lo = hi;
					loPlane = plane;
					hi *= 2.0;
					plane = this.Resist(new InternalForce(n, 0, 0, 0, sign * hi, 0), 1.0, loPlane);
				}

				while (hi - lo > 1e-6 * hi)
				{
					double mid = (lo + hi) / 2.0;
					plane = this.Resist(new InternalForce(n, 0, 0, 0, sign * mid, 0), 1.0, loPlane);
					if (plane != null)
					{
						lo = mid;
						loPlane = plane;
					}
					else
					{
						hi = mid;
					}
				}

				return lo;
			}

			/// <summary>The plane under λ times the forces where it keeps every strain within its limit; else null.</summary>
			private PlaneDeformation Resist(InternalForce force, double factor, PlaneDeformation start)
			{
				PlaneDeformation plane = this.uls.Solve(this.Grow(force, factor), start);
				if (plane == null)
				{
					return null;
				}

				double minStrain = this.model.Vertices.Min(v => StrainPlaneSolver.Strain(plane, v.X, v.Y));
				double maxStrain = this.model.Vertices.Max(v => StrainPlaneSolver.Strain(plane, v.X, v.Y));
				if (minStrain < -this.epsCu2 * (1 + 1e-9))
				{
					return null;
				}

				// 6.1 (6), Figure 6.1: the strain at (1 - εc2/εcu2)·h from the most compressed edge stays within εc2 (εc3 for the bilinear diagram).
				if (minStrain + (1.0 - this.epsC / this.epsCu2) * (maxStrain - minStrain) < -this.epsC * (1 + 1e-9))
				{
					return null;
				}

				for (int i = 0; i < this.model.Bars.Count; i++)
				{
					if (System.Math.Abs(StrainPlaneSolver.Strain(plane, this.model.Bars[i].Y, this.model.Bars[i].Z)) > this.epsUd[i] * (1 + 1e-9))
					{
						return null;
					}
				}

				return plane;
			}

			/// <summary>The forces grown by the factor: all of them, or the moments alone where N is kept.</summary>
			private InternalForce Grow(InternalForce force, double factor)
			{
				return this.constantN ? new InternalForce(force.N, force.Qy * factor, force.Qz * factor, force.Mx * factor, force.My * factor, force.Mz * factor) : Scale(force, factor);
			}

			private static InternalForce Scale(InternalForce force, double factor)
			{
				return new InternalForce(force.N * factor, force.Qy * factor, force.Qz * factor, force.Mx * factor, force.My * factor, force.Mz * factor);
			}
		}
	}
}
