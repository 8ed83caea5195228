/*
 * Decides whether strain and stress scenes are drawn for a reinforced section cut, and computes
 * the factors that turn strains into drawing lengths. Each scene flag pairs a setup display option
 * with the presence of a matching component kind in the section model. An initial state counts as
 * present when any prestress component's result plane carries nonzero curvature or axial strain.
 * That test picks which deformation planes are drawn and how the strain scales are derived.
 * CalcStrainScales produces the base and per-material scales, and RecalcTendonStrainScale can
 * narrow the tendon scale for initial or total planes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using GALVENO.Analysis;
using CI.Common;
using GALVENO.Concrete.Results;
using CI.GiCL2D;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Core;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.Properties;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	public static partial class StressStrainCutPresenter
	{
		#region Public Methodes
		/// <summary>
		/// Returns true at the first enabled tendon, rebar or stirrup strain option whose component
		/// kind exists in the model. For example, rebar strain switched on with only tendons
		/// present and tendon strain off gives false.
		/// </summary>
		public static bool CreateStrainScene(SetupPresenter setupPresent, IReinforcedSectModel reinfSectModel)
		{
			if (SectionParamsPresenter.ShowStrainOfTendon(setupPresent)
				&& reinfSectModel.SectComps.Any(scM => scM is IPrest))
			{
				return true;
			}
			if (SectionParamsPresenter.ShowStrainOfRebar(setupPresent)
				&& reinfSectModel.SectComps.Any(scM => scM is IREebar))
			{
				return true;
			}
			if (SectionParamsPresenter.ShowStrainOfStirrups(setupPresent)
				&& reinfSectModel.SectComps.Any(scM => scM is ISteelStrip))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Follows the same rule as CreateStrainScene, but reads the stress display options.
		/// </summary>
		public static bool CreateStressScene(SetupPresenter setupPresent, IReinforcedSectModel reinfSectModel)
		{
			if (SectionParamsPresenter.ShowStressOfTendon(setupPresent)
				&& reinfSectModel.SectComps.Any(scM => scM is IPrest))
			{
				return true;
			}
			if (SectionParamsPresenter.ShowStressOfRebar(setupPresent)
				&& reinfSectModel.SectComps.Any(scM => scM is IREebar))
			{
				return true;
			}
			if (SectionParamsPresenter.ShowStressOfStirrups(setupPresent)
				&& reinfSectModel.SectComps.Any(scM => scM is ISteelStrip))
			{
				return true;
			}
			return false;
		}

		public static bool DrawStrainAccTypePlane(IReinforcedSectModel reinfSectModel,
			IList<IResultComponentBase> componentResults,
			PlaneDeformation planeDefRes, SetupPresenter setupPresent, PlaneDeformationType planeDefType)
		{
			// Without an initial state only a single plane makes sense, so the setup options are
			// ignored. The result is true only when a result plane exists and the type is
			// Undefined or NonPrestressedPlane.
			if (!ExistInitialState(reinfSectModel, componentResults))
			{
				return planeDefRes != null
					   && (planeDefType == PlaneDeformationType.Undefined
						   || planeDefType == PlaneDeformationType.NonPrestressedPlane);
			}

			if (planeDefType == PlaneDeformationType.InitialsPlane)
			{
				return SectionParamsPresenter.ShowInitalState(setupPresent);
			}
			if (planeDefType == PlaneDeformationType.TotalPlane)
			{
				return SectionParamsPresenter.ShowTotalState(setupPresent);
			}
			// Any type other than initial or total, including Undefined, falls to the combined
			// initial-and-total option.
			return SectionParamsPresenter.ShowInitalAndTotalState(setupPresent);
		}

		public static bool ExistInitialState(IReinforcedSectModel reinfSectModel, IList<IResultComponentBase> componentResults)
		{
			// Null inputs are treated as having no initial state.
			if (componentResults == null
				|| reinfSectModel == null)
			{
				return false;
			}
			// Only prestress components are scanned, and the first with any component above 1e-9
			// ends the search. A model with no prestress components yields false.
			foreach (var secComp in reinfSectModel.SectComps.Where(scM => scM is IPrest))
			{
				var planeDefInitRes =
					FindResultPolygon(secComp, componentResults);
				if (planeDefInitRes != null
					&& (Math.Abs(planeDefInitRes.RCurvatureY) > 1e-9
						|| Math.Abs(planeDefInitRes.RCurvatureZ) > 1e-9
						|| Math.Abs(planeDefInitRes.REpsilon) > 1e-9))
				{
					return true;
				}
			}
			return false;
		}

		public static bool CalcStrainScales(IReinforcedSection reinfSection,
			IReinforcedSectModel reinfSectModel, IList<IResultComponentBase> componentResults,
			PlaneDeformation planeDefRes, SetupPresenter setupPresent,
			out double scaleStrainConcr, out double scaleStrainReinf, out double scaleStrainTendon, out double strainScale)
		{
			strainScale = 0;
			scaleStrainConcr = 0;
			scaleStrainReinf = 0;
			scaleStrainTendon = 0;

			// The longer side of the enclosing rectangle times 0.75 becomes the reference length
			// passed to both curvature helpers. For example, a 400 by 600 rectangle gives 450.
			var recSection = reinfSection.CrossSection.GetEnclosingRectangle(0.0, -1);
			double sectSize = Math.Max(recSection.Width, recSection.Height) * 0.75;
			strainScale = CalculateNeutralAxisCurvature(reinfSectModel, planeDefRes, componentResults, sectSize);

			if (ExistInitialState(reinfSectModel, componentResults))
			{
				double scalInit = CalculateCurvatureFromComponents(reinfSectModel, componentResults,
					planeDefRes, sectSize);
				// A zero base scale is replaced by the component-derived one; otherwise the larger
				// signed value of the two is kept.
				strainScale = Math.Abs(strainScale) <= 1e-9 ? scalInit : Math.Max(strainScale, scalInit);
			}
			// With no usable scale all outputs stay zero and false tells the caller there is
			// nothing to draw.
			if (Math.Abs(strainScale) <= 1e-9)
			{
				return false;
			}
			// Each material scale is its setup factor times the base scale, negated.
			scaleStrainConcr = -SectionParamsPresenter.GetScaleStrainConcrete(setupPresent) * strainScale;
			scaleStrainReinf = -SectionParamsPresenter.GetScaleStrainReinf(setupPresent) * strainScale;
			scaleStrainTendon = -SectionParamsPresenter.GetScaleStrainTendon(setupPresent) * strainScale;
			return true;
		}

		public static double RecalcTendonStrainScale(IReinforcedSectModel reinfSectModel, 
			IList<IResultComponentBase> componentResults, PlaneDeformation planeDefRes,
			PlaneDeformationType planeDefType, double strainScale, 
			SetupPresenter setupPresent)
		{
			// The narrowed scale applies only to initial or total planes with obtainable curvature
			// extremes and a positive curvature range. Every other case returns the plain negated
			// tendon factor times strainScale.
			if ((planeDefType == PlaneDeformationType.InitialsPlane || planeDefType == PlaneDeformationType.TotalPlane)
			    && GetPlaneDeforCurvatures(reinfSectModel, planeDefRes, out var minCurY,
					out var maxCurY, planeDefType, componentResults))
			{
				var diffCurvature = maxCurY - minCurY;
				if (MathCalcHelper.TolGT(diffCurvature, 0.0))
				{
					// With an initial state, the first prestress component's result plane supplies
					// the strains. A missing result falls back to the overall plane on the next
					// line.
					var planeDefTensRes = ExistInitialState(reinfSectModel, componentResults)
						? FindResultPolygon(reinfSectModel.SectComps.FirstOrDefault(scM => scM is IPrest),
							componentResults)
						: planeDefRes;
					if (planeDefTensRes == null) planeDefTensRes = planeDefRes;
					TryGetSectionStrains(reinfSectModel, planeDefTensRes, out var minCurT, out var maxCurT);
					// The plain scale is multiplied by the smaller absolute extreme strain divided
					// by the curvature range. For example, factor 2, strainScale 1, strains -0.001
					// and 0.003, and range 0.004 give -2 * 1 * 0.001 / 0.004 = -0.5.
					return -SectionParamsPresenter.GetScaleStrainTendon(setupPresent) * strainScale
						   * Math.Min(Math.Abs(maxCurT), Math.Abs(minCurT))
						   / diffCurvature;
				}
			}
			return -SectionParamsPresenter.GetScaleStrainTendon(setupPresent) * strainScale;
		}

		/// <summary>
		/// Maps each listed combination type to its localized header text; any unlisted type yields
		/// an empty string.
		/// </summary>
		public static string GetResultCombiTypeHeader(CombinationType combiType)
		{
			if (combiType == CombinationType.Concrete)
			{
				return Resources.GetString("ResStrain_Res_CombiType");
			}
			if (combiType == CombinationType.Rebar)
			{
				return Resources.GetString("ResStrain_Reo_CombiType");
			}
			if (combiType == CombinationType.RebarBend)
			{
				return Resources.GetString("ResStrain_ReoBend_CombiType");
			}
			if (combiType == CombinationType.ShearRebar)
			{
				return Resources.GetString("ResStrain_Shear_CombiType");
			}
			if (combiType == CombinationType.ShearRebarX)
			{
				return Resources.GetString("ResStrain_ShearX_CombiType");
			}
			if (combiType == CombinationType.ShearRebarY)
			{
				return Resources.GetString("ResStrain_ShearY_CombiType");
			}
			if (combiType == CombinationType.Tendon)
			{
				return Resources.GetString("ResStrain_Tendon_CombiType");
			}
			if (combiType == CombinationType.TendonBend)
			{
				return Resources.GetString("ResStrain_TendonBend_CombiType");
			}
			if (combiType == CombinationType.TendonBendPrestress)
			{
				return Resources.GetString("ResStrain_TendonBendPrest_CombiType");
			}
			return string.Empty;
		}

		public static void DrawTwoWaySlabCheckDirection(IReinforcedSection reinfSection,
			IList<IResOneCombiBase> resultsList, IResultCheckBase actCheckBase, 
			Scene2D scene, SetupPresenter setupPresent)
		{
			var dwg = ReportTwoWaySlabCheckDirectionPresenter.CreatedwgBetweenCrackSpacDir(reinfSection,
				resultsList, actCheckBase, setupPresent, 0.1);
			// A null drawing leaves the scene unchanged. Otherwise the drawing is bound at scale
			// 1, at the scene's left edge and one drawing height below its top.
			if (dwg != null)
			{
				scene.BindScene(dwg, 1.0, 0.0, new Point(scene.SceneRect.Left,
					scene.SceneRect.Top + dwg.SceneRect.Height));
			}
		}
		#endregion

		#region Private Methodes
		/// <summary>
		/// Widens minEps and maxEps with scaled strains, first for the passed scale, then for the
		/// point's strains on the initial and total planes. A positive value can only lower minEps
		/// and a negative one can only raise maxEps. Values within 1e-9 of zero are skipped.
		/// </summary>
		private static void UpdateStrainExtremes(IList<IResultComponentBase> componentResults, 
			ISectCompModel secComp,
			Point actPtSection, PlaneDeformation planeDefRes, double strainScale,
			ref double minEps, ref double maxEps)
		{
			if (Math.Abs(strainScale) > 1e-9)
			{
				minEps = MathCalcHelper.TolGT(strainScale, 0.0) ? Math.Min(minEps, GetScaledStrain(secComp, strainScale)) : minEps;
				maxEps = MathCalcHelper.TolLT(strainScale, 0.0) ? Math.Max(maxEps, GetScaledStrain(secComp, strainScale)) : maxEps;
			}
			// The parameter is reused to hold each plane's strain. It is passed by value, so the
			// caller's scale is untouched.
			strainScale = StrainAtPosition(secComp, planeDefRes, actPtSection, PlaneDeformationType.InitialsPlane, componentResults);
			if (Math.Abs(strainScale) > 1e-9)
			{
				minEps = MathCalcHelper.TolGT(strainScale, 0.0) ? Math.Min(minEps, GetScaledStrain(secComp, strainScale)) : minEps;
				maxEps = MathCalcHelper.TolLT(strainScale, 0.0) ? Math.Max(maxEps, GetScaledStrain(secComp, strainScale)) : maxEps;
			}
			strainScale = StrainAtPosition(secComp, planeDefRes, actPtSection, PlaneDeformationType.TotalPlane, componentResults);
			if (Math.Abs(strainScale) > 1e-9)
			{
				minEps = MathCalcHelper.TolGT(strainScale, 0.0) ? Math.Min(minEps, GetScaledStrain(secComp, strainScale)) : minEps;
				maxEps = MathCalcHelper.TolLT(strainScale, 0.0) ? Math.Max(maxEps, GetScaledStrain(secComp, strainScale)) : maxEps;
			}
		}

		#endregion
	}
}
