using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using GALVENO.Analysis;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.Common;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionCheckEN.Calculators.Anchors
{
	/// <summary>
	/// Checks one anchor in one load case after EN 1992-4 (concrete failure modes, steel failure of
	/// the anchor, their interactions) and EN 1993-1-8 (bearing of the base plate, a stand-off
	/// anchor's steel). The anchorage type of the result picks the checks that apply; each writes its
	/// resistance, and unless asked for the resistance only, its utilisation into the result. Forces
	/// and resistances are in N, lengths in m, stresses in Pa; the empirical factors of EN 1992-4 are
	/// applied to lengths in mm and strengths in MPa, as the code gives them.
	/// </summary>
	public class AnchorCalculatorEN : IAnchorCalculator, IAnchorCommonChecks, IStandOffAnchorCommonChecks
	{
		private const double Mm = 1000.0;

		private const double MPa = 1.0e6;

		private readonly AnchorCheckResDataExt ctx;

		private IConnector anchor;

		private IOpenAnchorGrid anchorGrid;

		private IList<IOpenConnectorGridPart> basePlates;

		private IList<BearingGeometryDataEN> bearingGeometry;

		private IConcreteBlock concreteBlock;

		private BoltInternalForcesShearPlanes forces;

		private IInternalForce integralForce;

		private AnchorGeometryData geometry;

		private IConnectionSetup setup;

		private ISteelSetupECEN steelSetup;

		private double fck;

		private double plateThickness;

		private double contactThickness;

		private double ratioSteelTension;

		private double ratioSteelShear;

		private readonly List<double> ratiosConcreteTension = new List<double>();

		private readonly List<double> ratiosConcreteShear = new List<double>();

		public AnchorCalculatorEN(AnchorCheckResDataExt ctx)
		{
			this.ctx = ctx;
		}

		public void Initialize(
			IConnector anchor,
			IOpenAnchorGrid anchorGrid,
			IList<IOpenConnectorGridPart> basePlates,
			IList<BearingGeometryDataEN> bearingGeometry,
			IConcreteBlock concreteBlock,
			KeyValuePair<int, string> loadCase,
			BoltInternalForcesShearPlanes forces,
			IInternalForce integralForce,
			AnchorGeometryData geometry,
			AnchorType anchorType,
			double anchorTypeDataSize,
			IConnectionSetup setup,
			bool areBasePlatesAnchorsOfSameType,
			ConcreteBlockStressData concreteData,
			IDictionary<int, IMatrix44> anchorsLCS)
		{
			this.anchor = anchor;
			this.anchorGrid = anchorGrid;
			this.basePlates = basePlates;
			this.bearingGeometry = bearingGeometry;
			this.concreteBlock = concreteBlock;
			this.forces = forces;
			this.integralForce = integralForce;
			this.geometry = geometry;
			this.setup = setup;
			steelSetup = setup.SteelSetup as ISteelSetupECEN;

			IConnectorProperties properties = anchor.Properties;
			fck = concreteBlock.Material is IMatConcreteECEN concrete ? concrete.Fck : (concreteBlock.Material as IMatConcrete)?.Fc ?? 0.0;
			plateThickness = basePlates.Count > 0 ? basePlates[0].Plate.Thickness : 0.0;
			contactThickness = anchorGrid.BasePlateContact?.Thickness ?? 0.0;

			ctx.CodeType = CodeType.EN;
			ctx.Id = anchor.UniqueId;
			ctx.Name = string.Format("A{0}", anchor.UniqueId);
			ctx.LoadCaseId = loadCase.Key;
			ctx.LoadCase = loadCase.Value;
			ctx.BoltAssemblyName = properties.BoltAssemblyName;
			ctx.AnchorType = anchorType;
			ctx.AnchorTypeSize = anchorTypeDataSize;
			ctx.ShearForceTransfer = anchorGrid.ShearForceTransfer;
			ctx.BasePlateContactType = anchorGrid.BasePlateContact?.Type ?? BasePlateContactType.Fixed;
			ctx.IsMortarJoint = ctx.BasePlateContactType == BasePlateContactType.Mortar;
			ctx.AreStandOffAnchors = ctx.BasePlateContactType == BasePlateContactType.Gap;
			ctx.GroutTh = ctx.IsMortarJoint ? contactThickness : 0.0;
			ctx.StandOffGap = ctx.AreStandOffAnchors ? contactThickness : 0.0;
			ctx.AreBasePlatesAnchorsOfSameType = areBasePlatesAnchorsOfSameType;
			ctx.ConeBreakoutCheckType = setup.ConeBreakoutCheckType;
			ctx.ApplyConeBreakoutCheck = setup.ConeBreakoutCheckType != ConeBreakoutCheckType.None;
			ctx.CanAnchorsBeChecked = true;
			ctx.ShearPlaneThread = anchorGrid.ShearPlaneThread;

			ctx.ConnectorDiameter = properties.Diameter;
			ctx.BoreHoleDiameter = properties.BoreHole;
			ctx.ConnectorTensileArea = properties.ConnectorTensileArea;
			ctx.ConnectorGrossArea = properties.ConnectorGrossArea;
			ctx.ConnectorFy = properties.StressYield;
			ctx.ConnectorFu = properties.StressUltimate;
			ctx.ConnectorHeadDiameter = properties.HeadDiameter;
			ctx.WasherThickness = properties.WasherThickness;
			ctx.Hemb = anchor.Length;
			ctx.Fc = fck;

			ctx.BoltTensionForce = forces.Count > 0 ? forces[0].N : 0.0;
			ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(forces);
			ctx.BoltShearForce = ctx.BoltShearForces.DefaultIfEmpty(0.0).Max();
			ctx.BoltBearForces = CalculatorUtil.CalculateBearForces(forces);
			ctx.BoltMomentForce = ctx.AreStandOffAnchors ? ctx.BoltShearForce * StandOffLength / 2.0 : 0.0;
			ctx.NumberShearPlate = forces.Count;
			ctx.IntegralNormalForce = integralForce?.Fx ?? 0.0;
			ctx.IntegralShearForce = integralForce == null ? 0.0 : Math.Sqrt(integralForce.Fy * integralForce.Fy + integralForce.Fz * integralForce.Fz);

			ctx.GammaC_EN = setup.GammaC;
			ctx.GammaMc_EN = setup.GammaC * (setup.GammaInst > 0.0 ? setup.GammaInst : 1.0);
			ctx.GammaM2_EN = steelSetup?.GammaM2 ?? 1.25;
			double fyfu = ctx.ConnectorFu > 0.0 ? ctx.ConnectorFy / ctx.ConnectorFu : 1.0;
			ctx.GammaMsTension_EN = Math.Max(1.2 / fyfu, 1.4);
			ctx.GammaMsShear_EN = ctx.ConnectorFu <= 800.0 * MPa && fyfu <= 0.8 ? Math.Max(1.0 / fyfu, 1.25) : 1.5;

			if (geometry != null)
			{
				ctx.ListOfAncAnchorIDs = geometry.ListOfAncAnchorIDs;
				ctx.ListOfBlowOutAnchorIDs = geometry.ListOfBlowOutAnchorIDs;
			}
		}

		/// <summary>
		/// Runs the checks of the result's anchorage type and sums them up: the largest utilisation
		/// and the verdict (UnityCheckManager's: all at most 1, no cone check failed, the base
		/// plates' anchors of one type).
		/// </summary>
		public void ExecuteChecks()
		{
			AnchorageTypeFactory.GetAnchorageType(ctx).ExecuteResistanceChecks(this);

			ctx.UnityCheckTensionMax = Math.Max(ratioSteelTension, ratiosConcreteTension.DefaultIfEmpty(0.0).Max());
			ctx.UnityCheckShearMax = Math.Max(ratioSteelShear, ratiosConcreteShear.DefaultIfEmpty(0.0).Max());
			ctx.MaxUnityCheck = new[] { ctx.UnityCheckTensionMax, ctx.UnityCheckShearMax, ctx.InteractionTensionShear, ctx.UnityCheckBearing, ctx.UnityCheckCompression, ctx.UnityCheckBending }.Max();
			UnityCheckManager.SetCheckStatus(ctx);
		}

		private bool Cracked => setup.CrackedConcrete;

		private double TensionForce => Math.Max(ctx.BoltTensionForce, 0.0);

		// A stand-off anchor's free length: the gap, half the plate and a3 = d / 2 (as 039 models it).
		private double StandOffLength => contactThickness + plateThickness / 2.0 + ctx.ConnectorDiameter / 2.0;

		private double StressedDiameter => Math.Sqrt(4.0 * ctx.ConnectorTensileArea / Math.PI);

		/// <summary>EN 1992-4 (7.2.1.3): N_Rk,s = A_s f_uk, N_Rd,s = N_Rk,s / γ_Ms,N.</summary>
		public void BoltTensionResistanceCheck(bool resistanceOnly)
		{
			ctx.Nrks = ctx.ConnectorTensileArea * ctx.ConnectorFu;
			ctx.BoltTensionResistance = ctx.Nrks / ctx.GammaMsTension_EN;
			if (!resistanceOnly)
			{
				ratioSteelTension = Ratio(TensionForce, ctx.BoltTensionResistance);
				ctx.UnityCheckTension = ratioSteelTension;
			}
		}

		/// <summary>EN 1992-4 (7.2.2.3.1): V_Rk,s = k6 A_s f_uk, k6 = 0.6 (f_uk at most 500 MPa) or 0.5.</summary>
		public void BoltShearResistanceCheck(bool resistanceOnly)
		{
			ctx.CoeffK6 = ctx.ConnectorFu <= 500.0 * MPa ? 0.6 : 0.5;
			ctx.Vrks0 = ctx.CoeffK6 * ctx.ConnectorTensileArea * ctx.ConnectorFu;
			ctx.Vrks = ctx.Vrks0;
			ctx.BoltShearResistance = ctx.Vrks / ctx.GammaMsShear_EN;
			if (!resistanceOnly)
			{
				ratioSteelShear = Ratio(ctx.BoltShearForce, ctx.BoltShearResistance);
				ctx.UnityCheckShear = ratioSteelShear;
			}
		}

		/// <summary>
		/// EN 1992-4 (7.2.2.3.2): V_Rk,s,M = α_M M_Rk,s / l, M_Rk,s = 1.2 W_el f_uk (1 - N_Ed / N_Rd,s),
		/// with the lever arm l = a3 + e1 (a3 = d / 2, e1 = mortar thickness + half the plate) and
		/// α_M = 2, the base plate holding the anchor's head against rotation.
		/// </summary>
		public void LeverArmShearCheck()
		{
			double d = StressedDiameter;
			ctx.Wel = Math.PI * Math.Pow(d, 3) / 32.0;
			ctx.Mrks0 = 1.2 * ctx.Wel * ctx.ConnectorFu;
			double nrds = ctx.ConnectorTensileArea * ctx.ConnectorFu / ctx.GammaMsTension_EN;
			ctx.Mrks = ctx.Mrks0 * Math.Max(1.0 - Ratio(TensionForce, nrds), 0.0);
			ctx.LeverArmA3 = 0.5 * ctx.ConnectorDiameter;
			ctx.LeverArmE1 = ctx.GroutTh + plateThickness / 2.0;
			ctx.LeverArm = ctx.LeverArmA3 + ctx.LeverArmE1;
			ctx.AlphaM = 2.0;
			ctx.LeverArmShear = ctx.LeverArm > 0.0 ? ctx.AlphaM * ctx.Mrks / ctx.LeverArm / ctx.GammaMsShear_EN : 0.0;
			ctx.BoltShearResistance = ctx.LeverArmShear;
			ratioSteelShear = Ratio(ctx.BoltShearForce, ctx.LeverArmShear);
			ctx.UnityCheckShear = ratioSteelShear;
		}

		/// <summary>
		/// The bearing area of a headed anchor or of its washer plate: A_h = π/4 (d_h² - d²), for a
		/// square washer plate of side a: A_h = a² - π/4 d².
		/// </summary>
		public void WasherAreaCalculation()
		{
			double head = (ctx.AnchorType == AnchorType.WasherPlateCircular || ctx.AnchorType == AnchorType.WasherPlateRectangular) && ctx.AnchorTypeSize > 0.0 ? ctx.AnchorTypeSize : anchor.Properties.WasherDiameter > 0.0 ? anchor.Properties.WasherDiameter : ctx.ConnectorHeadDiameter;
			ctx.dh = head;
			double hole = Math.PI / 4.0 * ctx.ConnectorDiameter * ctx.ConnectorDiameter;
			ctx.Ah = Math.Max((ctx.AnchorType == AnchorType.WasherPlateRectangular && ctx.AnchorTypeSize > 0.0 ? head * head : Math.PI / 4.0 * head * head) - hole, 0.0);
		}

		/// <summary>
		/// EN 1992-4 (7.2.1.4): N_Rk,c = N0_Rk,c A_c,N / A0_c,N ψ_s,N ψ_re,N ψ_ec,N, with
		/// N0_Rk,c = k1 √f_ck h_ef^1.5 (k1 = 8.9 cracked, 12.7 uncracked, for cast-in anchors),
		/// A0_c,N = (3 h_ef)², ψ_s,N = 0.7 + 0.3 c / c_cr,N and ψ_ec,N = 1 / (1 + 2 e_N / s_cr,N) in
		/// each direction. The cone is the one of the anchor's batch of tensioned anchors; its force
		/// is the batch's resultant tension.
		/// </summary>
		public void ConeBreakoutTensionCheck()
		{
			if (geometry == null || geometry.Heff <= 0.0 || geometry.Ft <= 0.0)
			{
				ctx.ConcreteConeCheckInTensionFailed = geometry == null || geometry.Heff <= 0.0;
				return;
			}

			double heff = geometry.Heff;
			ctx.IsHeffReduced = geometry.HeffReduction > 0.0;
			ctx.HeffReduction = geometry.HeffReduction;
			ctx.CoeffK1ConeBreakOut = Cracked ? 8.9 : 12.7;
			ctx.Nrkc0 = ctx.CoeffK1ConeBreakOut * Math.Sqrt(fck / MPa) * Math.Pow(heff * Mm, 1.5);
			double scr = 3.0 * heff;
			ctx.Acn0 = scr * scr;
			ctx.Acn = geometry.Anc;
			ctx.CaMin = geometry.CaMin;
			ctx.CaMax = geometry.CaMax;
			ctx.PsiSn = Math.Min(0.7 + 0.3 * geometry.CaMin / (1.5 * heff), 1.0);
			ctx.PsiRen = 1.0;
			ctx.EccNx = geometry.eNx;
			ctx.EccNy = geometry.eNy;
			ctx.PsiEcNx = Math.Min(1.0 / (1.0 + 2.0 * geometry.eNx / scr), 1.0);
			ctx.PsiEcNy = Math.Min(1.0 / (1.0 + 2.0 * geometry.eNy / scr), 1.0);
			ctx.PsiEcn = ctx.PsiEcNx * ctx.PsiEcNy;
			ctx.PsiMN = 1.0;
			ctx.Nrkc = ctx.Nrkc0 * ctx.Acn / ctx.Acn0 * ctx.PsiSn * ctx.PsiRen * ctx.PsiEcn * ctx.PsiMN;
			ctx.UnityCheckConeTensionRes = Ratio(geometry.Ft, ctx.Nrkc / ctx.GammaMc_EN);
			ratiosConcreteTension.Add(ctx.UnityCheckConeTensionRes);
		}

		/// <summary>
		/// EN 1992-4 (7.2.1.5): N_Rk,p = k2 A_h f_ck, k2 = 7.5 cracked, 10.5 uncracked.
		/// </summary>
		public void PullOutCheck()
		{
			ctx.CoeffK2PullOut = Cracked ? 7.5 : 10.5;
			ctx.Nrkp = ctx.CoeffK2PullOut * ctx.Ah * fck;
			ctx.UnityCheckConcretePullOutRes = Ratio(TensionForce, ctx.Nrkp / ctx.GammaMc_EN);
			ratiosConcreteTension.Add(ctx.UnityCheckConcretePullOutRes);
		}

		/// <summary>
		/// EN 1992-4 (7.2.1.8), for an anchor nearer to an edge than h_ef / 2:
		/// N_Rk,cb = N0_Rk,cb A_c,Nb / A0_c,Nb ψ_s,Nb ψ_g,Nb ψ_ec,Nb with N0_Rk,cb = k5 c1 √A_h √f_ck
		/// (k5 = 8.7 cracked, 12.2 uncracked), A0_c,Nb = (4 c1)², ψ_s,Nb = 0.7 + 0.3 c2 / (2 c1) and
		/// ψ_g,Nb = √n + (1 - √n) s / (4 c1) for n anchors in the row; the most loaded edge governs.
		/// </summary>
		public void BlowOutCheck()
		{
			if (geometry?.BlowOutAnchorsData == null || ctx.Ah <= 0.0)
			{
				return;
			}

			double worst = 0.0;
			foreach (var blowOut in geometry.BlowOutAnchorsData.Values)
			{
				double c1 = blowOut.BlowOutC1;
				if (c1 <= 0.0 || blowOut.BlowOutForce <= 0.0)
				{
					continue;
				}

				double k5 = Cracked ? 8.7 : 12.2;
				double nrkcb0 = k5 * c1 * Mm * Math.Sqrt(ctx.Ah * Mm * Mm) * Math.Sqrt(fck / MPa);
				double acnb0 = Math.Pow(4.0 * c1, 2.0);
				double psiS = Math.Min(0.7 + 0.3 * blowOut.BlowOutC2 / (2.0 * c1), 1.0);
				double n = blowOut.BlowOutCriticalAnchorsCount;
				double psiG = Math.Max(Math.Sqrt(n) + (1.0 - Math.Sqrt(n)) * blowOut.BlowOutSpacing / (4.0 * c1), 1.0);
				double psiEc = Math.Min(1.0 / (1.0 + 2.0 * blowOut.BlowOutEccN / (4.0 * c1)), 1.0);
				double nrkcb = nrkcb0 * blowOut.BlowOutArea / acnb0 * psiS * psiG * psiEc;
				double ratio = Ratio(blowOut.BlowOutForce, nrkcb / ctx.GammaMc_EN);
				if (ratio >= worst)
				{
					worst = ratio;
					ctx.CoeffK5 = k5;
					ctx.C1blowOut = c1;
					ctx.C2blowOut = blowOut.BlowOutC2;
					ctx.Nrkcb0 = nrkcb0;
					ctx.Acnb0 = acnb0;
					ctx.Acnb = blowOut.BlowOutArea;
					ctx.PsiSnb = psiS;
					ctx.PsiGnb = psiG;
					ctx.PsiEcnb = psiEc;
					ctx.EccNb = blowOut.BlowOutEccN;
					ctx.SblowOut = blowOut.BlowOutSpacing;
					ctx.NblowOut = blowOut.BlowOutForce;
					ctx.Nrkcb = nrkcb;
					ctx.ListOfBlowOutAnchorIDs = blowOut.ListOfBlowOutAnchorIDs;
				}
			}

			ctx.FtBlowOut = ctx.NblowOut;
			ratiosConcreteTension.Add(worst);
		}

		/// <summary>
		/// EN 1992-4 (7.2.2.5): V_Rk,c = V0_Rk,c A_c,V / A0_c,V ψ_s,V ψ_h,V ψ_ec,V ψ_α,V ψ_re,V with
		/// V0_Rk,c = k9 d^α l_f^β √f_ck c1^1.5 (k9 = 1.7 cracked, 2.4 uncracked,
		/// α = 0.1 (l_f / c1)^0.5, β = 0.1 (d / c1)^0.2, l_f = min(h_ef, 12 d), for d above 24 mm
		/// min(h_ef, max(8 d, 300 mm))), A0_c,V = 4.5 c1²,
		/// ψ_s,V = 0.7 + 0.3 c2 / (1.5 c1), ψ_h,V = (1.5 c1 / h)^0.5 at least 1 and
		/// ψ_α,V = (1 / (cos² α + (0.5 sin α)²))^0.5. It is taken at the edge toward which the grid's
		/// shear goes, for the anchors of that edge's breakout area that holds this anchor, against
		/// the grid's whole shear V_Ed (not its part across the edge, which ψ_α,V already allows for).
		/// </summary>
		public void ShearBreakOutCheck()
		{
			if (geometry?.AvcAreas == null || !geometry.AvcAreas.TryGetValue(ctx.LoadCaseId, out var areas))
			{
				return;
			}

			geometry.CriticalSegmentsLoadCaseIntegralForces.TryGetValue(ctx.LoadCaseId, out var segmentForces);
			geometry.CriticalSegmentsLoadCaseForceAngles.TryGetValue(ctx.LoadCaseId, out var segmentAngles);
			double worst = 0.0;
			foreach (var area in areas)
			{
				ISegment3D segment = area.Key;
				double force = 0.0;
				segmentForces?.TryGetValue(segment, out force);
				var group = area.Value.FirstOrDefault(g => g.Items.Any(i => i.AnchorGeometry.Anchor.UniqueId == anchor.UniqueId));
				if (group == null || force <= 0.0 || !geometry.CaNorm.TryGetValue(segment, out double c1) || c1 <= 0.0)
				{
					continue;
				}

				// V_Ed is the grid's whole shear; its angle to the edge's normal is taken by ψ_α,V.
				if (group.GridGeometry?.gridIntegralForces != null && group.GridGeometry.gridIntegralForces.TryGetValue(ctx.LoadCaseId, out var gridShear))
				{
					force = Math.Sqrt(gridShear.Qy * gridShear.Qy + gridShear.Qz * gridShear.Qz);
				}

				double d = ctx.ConnectorDiameter;
				double lf = Math.Min(anchor.Length, d <= 0.024 ? 12.0 * d : Math.Max(8.0 * d, 0.300));
				double alpha = 0.1 * Math.Sqrt(lf / c1);
				double beta = 0.1 * Math.Pow(d / c1, 0.2);
				double k9 = Cracked ? 1.7 : 2.4;
				double vrkc0 = k9 * Math.Pow(d * Mm, alpha) * Math.Pow(lf * Mm, beta) * Math.Sqrt(fck / MPa) * Math.Pow(c1 * Mm, 1.5);
				double acv0 = 4.5 * c1 * c1;
				double c2 = geometry.CaPerp.TryGetValue(segment, out double perp) ? perp : double.MaxValue;
				double psiS = Math.Min(0.7 + 0.3 * c2 / (1.5 * c1), 1.0);
				double psiH = Math.Max(Math.Sqrt(1.5 * c1 / concreteBlock.Depth), 1.0);
				double angle = 0.0;
				segmentAngles?.TryGetValue(segment, out angle);
				angle = Math.Min(Math.Abs(angle), 90.0) * Math.PI / 180.0;
				double psiAlpha = Math.Max(Math.Sqrt(1.0 / (Math.Pow(Math.Cos(angle), 2) + Math.Pow(0.5 * Math.Sin(angle), 2))), 1.0);
				double vrkc = vrkc0 * group.AvcArea / acv0 * psiS * psiH * psiAlpha;
				double ratio = Ratio(force, vrkc / ctx.GammaMc_EN);
				if (ratio >= worst)
				{
					worst = ratio;
					ctx.C1 = c1;
					ctx.C2 = c2;
					ctx.Hc = concreteBlock.Depth;
					ctx.Lf = lf;
					ctx.CoeffAlpha = alpha;
					ctx.CoeffBeta = beta;
					ctx.CoeffK9 = k9;
					ctx.Vrkc0 = vrkc0;
					ctx.Acv0 = acv0;
					ctx.Acv = group.AvcArea;
					ctx.PsiSv = psiS;
					ctx.PsiHv = psiH;
					ctx.PsiAlphaV = psiAlpha;
					ctx.PsiEcv = 1.0;
					ctx.PsiRev = 1.0;
					ctx.ShearBreakOutForce = force;
					ctx.Vrkc = vrkc;
					ctx.ListOfAvcAnchorIDs = group.Items.Select(i => i.AnchorGeometry.Anchor.UniqueId).ToList();
				}
			}

			ctx.UnityCheckConcreteShearBreakOutRes = worst;
			ratiosConcreteShear.Add(worst);
		}

		/// <summary>
		/// EN 1992-4 (7.2.2.4): V_Rk,cp = k8 N_Rk,c, with the cone of all the group's anchors
		/// (k8 = 2, or 1 for h_ef below 60 mm), against the group's resultant shear.
		/// </summary>
		public void PryOutCheck()
		{
			if (geometry == null || geometry.DefaultHeff <= 0.0)
			{
				return;
			}

			double heff = geometry.DefaultHeff;
			double k1 = Cracked ? 8.9 : 12.7;
			double nrkc0 = k1 * Math.Sqrt(fck / MPa) * Math.Pow(heff * Mm, 1.5);
			double psiS = Math.Min(0.7 + 0.3 * geometry.DefaultCaMin / (1.5 * heff), 1.0);
			ctx.NrkcDefault = nrkc0 * geometry.DefaultAnc / Math.Pow(3.0 * heff, 2.0) * psiS;
			ctx.CoeffK8 = heff < 0.060 ? 1.0 : 2.0;
			ctx.Vrkcp = ctx.CoeffK8 * ctx.NrkcDefault;
			ctx.UnityCheckPryOutfailureResistanceRes = Ratio(ctx.IntegralShearForce, ctx.Vrkcp / ctx.GammaMc_EN);
			ratiosConcreteShear.Add(ctx.UnityCheckPryOutfailureResistanceRes);
		}

		/// <summary>
		/// EN 1993-1-8 (Table 3.4): the base plate's bearing at the anchor,
		/// F_b,Rd = k1 α_b f_u d t / γ_M2 with α_b = min(f_ub / f_u, e1 / 3d0, p1 / 3d0 - 1/4, 1) and
		/// k1 = min(2.8 e2 / d0 - 1.7, 1.4 p2 / d0 - 1.7, 2.5).
		/// </summary>
		public void BearingCheck()
		{
			if (basePlates.Count == 0)
			{
				return;
			}

			IOpenPlate plate = basePlates[0].Plate;
			double fu = (plate.Material as IMatSteel)?.fu ?? 0.0;
			double d0 = ctx.BoreHoleDiameter > 0.0 ? ctx.BoreHoleDiameter : ctx.ConnectorDiameter;
			var distances = bearingGeometry?.FirstOrDefault(b => b.RelatedPlate.UniqueId == plate.UniqueId);
			double alphaB = fu > 0.0 ? Math.Min(ctx.ConnectorFu / fu, 1.0) : 0.0;
			double k1 = 2.5;
			if (distances != null)
			{
				alphaB = Math.Min(alphaB, Math.Min(distances.BoltEdgeDist_e1 / (3.0 * d0), distances.BoltInterDist_p1 / (3.0 * d0) - 0.25));
				k1 = Math.Min(Math.Min(2.8 * distances.BoltEdgeDist_e2 / d0 - 1.7, 1.4 * distances.BoltInterDist_p2 / d0 - 1.7), 2.5);
				ctx.BearingEdgeDist_e1_EN = distances.BoltEdgeDist_e1;
				ctx.BearingEdgeDist_e2_EN = distances.BoltEdgeDist_e2;
				ctx.BearingInterDist_p1_EN = distances.BoltInterDist_p1;
				ctx.BearingInterDist_p2_EN = distances.BoltInterDist_p2;
			}

			ctx.BearingAlphaB_EN = alphaB;
			ctx.BearingCoeffK1_EN = k1;
			ctx.BearingPlateFu = fu;
			ctx.BearingPlateThickness = plate.Thickness;
			ctx.BearingResistance = Math.Max(k1 * alphaB * fu * ctx.ConnectorDiameter * plate.Thickness / ctx.GammaM2_EN, 0.0);
			ctx.BearingForce = ctx.BoltBearForces.DefaultIfEmpty(0.0).First();
			ctx.UnityCheckBearing = Ratio(ctx.BearingForce, ctx.BearingResistance);
		}

		/// <summary>
		/// EN 1992-4 (7.2.3): (β_N)^1.5 + (β_V)^1.5 at most 1 with the largest ratios of all modes.
		/// </summary>
		public void InteractionTensionShearCheck()
		{
			double betaN = Math.Max(ratioSteelTension, ratiosConcreteTension.DefaultIfEmpty(0.0).Max());
			double betaV = Math.Max(ratioSteelShear, ratiosConcreteShear.DefaultIfEmpty(0.0).Max());
			ctx.InteractionTensionShear = Math.Pow(betaN, 1.5) + Math.Pow(betaV, 1.5);
		}

		/// <summary>EN 1992-4 (7.20): steel failure, (N / N_Rd,s)² + (V / V_Rd,s)² at most 1.</summary>
		public void InteractionTensionShearSteelCheck()
		{
			double steel = ratioSteelTension * ratioSteelTension + ratioSteelShear * ratioSteelShear;
			ctx.InteractionTensionShearSteel = steel;
			ctx.InteractionTensionShear = Math.Max(ctx.InteractionTensionShear, steel);
		}

		/// <summary>EN 1992-4 (7.21): the concrete modes, (β_N)^1.5 + (β_V)^1.5 at most 1.</summary>
		public void InteractionTensionShearConcreteCheck()
		{
			double betaN = ratiosConcreteTension.DefaultIfEmpty(0.0).Max();
			double betaV = ratiosConcreteShear.DefaultIfEmpty(0.0).Max();
			double concrete = Math.Pow(betaN, 1.5) + Math.Pow(betaV, 1.5);
			ctx.InteractionTensionShearConcrete = concrete;
			ctx.InteractionTensionShear = Math.Max(ctx.InteractionTensionShear, concrete);
		}

		/// <summary>
		/// EN 1993-1-8 (Table 3.4): a stand-off anchor's tension resistance F_t,Rd = k2 f_ub A_s / γ_M2,
		/// k2 = 0.9.
		/// </summary>
		public void StandOffTensileCapacityCheck(bool resistanceOnly)
		{
			ctx.CoeffK2StandOff_EN = 0.9;
			ctx.BoltTensionResistance = ctx.CoeffK2StandOff_EN * ctx.ConnectorFu * ctx.ConnectorTensileArea / ctx.GammaM2_EN;
			if (!resistanceOnly)
			{
				ratioSteelTension = Ratio(TensionForce, ctx.BoltTensionResistance);
				ctx.UnityCheckTension = ratioSteelTension;
			}
		}

		/// <summary>
		/// EN 1993-1-1 (6.3.1): the stand-off part of the anchor as a column clamped in the concrete
		/// and free to sway with the plate (buckling length 2 l), curve c (α = 0.49):
		/// N_b,Rd = χ A f_y / γ_M1.
		/// </summary>
		public void StandOffCompressionCapacity(bool resistanceOnly)
		{
			double d = StressedDiameter;
			double area = ctx.ConnectorTensileArea;
			double inertia = Math.PI * Math.Pow(d, 4) / 64.0;
			double length = 2.0 * StandOffLength;
			double e = anchor.Properties.E > 0.0 ? anchor.Properties.E : 210.0e9;
			ctx.StandOffNcr = length > 0.0 ? Math.PI * Math.PI * e * inertia / (length * length) : double.MaxValue;
			ctx.StandOffLambda = Math.Sqrt(area * ctx.ConnectorFy / ctx.StandOffNcr);
			ctx.StandOffAlpha = 0.49;
			ctx.StandOffPhi = 0.5 * (1.0 + ctx.StandOffAlpha * (ctx.StandOffLambda - 0.2) + ctx.StandOffLambda * ctx.StandOffLambda);
			ctx.StandOffKappa = Math.Min(1.0 / (ctx.StandOffPhi + Math.Sqrt(ctx.StandOffPhi * ctx.StandOffPhi - ctx.StandOffLambda * ctx.StandOffLambda)), 1.0);
			ctx.CompressionResistance = ctx.StandOffKappa * area * ctx.ConnectorFy / (steelSetup?.GammaM1 ?? 1.0);
			if (!resistanceOnly)
			{
				ctx.UnityCheckCompression = Ratio(Math.Max(-ctx.BoltTensionForce, 0.0), ctx.CompressionResistance);
			}
		}

		/// <summary>
		/// The shear a stand-off anchor carries bending in double curvature over the gap:
		/// V_Rd = 2 M_pl,Rd / l.
		/// </summary>
		public void StandOffShearCapacityCheck()
		{
			StandOffBendingResistance();
			ctx.LeverArmShear = StandOffLength;
			ctx.BoltShearResistanceAnchor = StandOffLength > 0.0 ? 2.0 * ctx.MomentResistance / StandOffLength : double.MaxValue;
			ctx.BoltShearResistance = ctx.BoltShearResistanceAnchor;
			ratioSteelShear = Ratio(ctx.BoltShearForce, ctx.BoltShearResistanceAnchor);
			ctx.UnityCheckShear = ratioSteelShear;
		}

		/// <summary>
		/// The bending of a stand-off anchor, M_Ed = V l / 2, against M_pl,Rd = W_pl f_y / γ_M0 with
		/// W_pl = d³ / 6.
		/// </summary>
		public void StandOffBendingCapacityCheck()
		{
			StandOffBendingResistance();
			ctx.UnityCheckBending = Ratio(ctx.BoltMomentForce, ctx.MomentResistance);
		}

		/// <summary>
		/// EN 1993-1-1 (6.2.1 (7)): |N| / N_Rd + M / M_Rd at most 1.
		/// </summary>
		public void StandOffSteelInteractionCheck()
		{
			double axial = ctx.BoltTensionForce >= 0.0 ? Ratio(ctx.BoltTensionForce, ctx.BoltTensionResistance) : Ratio(-ctx.BoltTensionForce, ctx.CompressionResistance);
			double bending = Ratio(ctx.BoltMomentForce, ctx.MomentResistance);
			ctx.InteractionTensionShearSteel = axial + bending;
			ctx.InteractionTensionShear = Math.Max(ctx.InteractionTensionShear, ctx.InteractionTensionShearSteel);
		}

		public void StandOffConcreteInteractionCheck()
		{
			InteractionTensionShearConcreteCheck();
		}

		private void StandOffBendingResistance()
		{
			double d = StressedDiameter;
			ctx.Wpl = Math.Pow(d, 3) / 6.0;
			ctx.MomentResistance = ctx.Wpl * ctx.ConnectorFy / (steelSetup?.GammaM0 ?? 1.0);
		}

		private static double Ratio(double force, double resistance)
		{
			if (force <= 0.0)
			{
				return 0.0;
			}

			return resistance > 0.0 ? force / resistance : double.PositiveInfinity;
		}
	}
}
