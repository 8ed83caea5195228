/*
 * Builds the 2D result scenes for the stress-limitation check and the bond-model check.
 * GetResultSceneStressLimitation takes the stress result of the selected check and, by the type of
 * its extreme, follows either the concrete path or the reinforcement path. Each path finds the
 * nonlinear result for the recorded calculation case, or falls back to an SLS drawing result. It
 * then activates the model type the extreme came from and asks GetResultSceneFromRepository for a
 * scene, passing the matching CreateScenes builder as a delegate. Finally it overlays loads,
 * reinforcement, member names and extreme labels. The builders prepare per-part scenes, draw
 * values and mesh, and register them in ResultSceneRepository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Ci.PresenterLibrary.Common;
using CI.CommonUI;
using CI.Controls.Common.Controller;
using CI.Controls.Common.Helpers;
using CI.DataModel.StcResultService;
using CI.DataModel.WSPresMng;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Loading;
using CI.LoadingAndLimits;
using CI.Presentation2D;
using CI.SceneDrw2D;
using DRDModeler.Data;
using DRDModeler.Model;
using SyneLin.AnalyticalModel;
using SyneLin.AnalyticalModel.IdealizedPr;
using SyneLin.ConcreteBuilder.ConcreteBlock;
using SyneLin.DRDesign;
using SyneLin.DRDesignBuilder.DataWs;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignCalculator.Result.ConcreteStress;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.CaseData;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Model;
using PrideZa.DRDesignCalculator.Result;
using PrideZa.Plugin.Reports;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
	{
		/// <summary>
		/// Builds bond-model result scenes for rebars and, with the advanced module, for tendons,
		/// and registers them under the UlsStrength table. Returns false only when neither rebar
		/// nor tendon scenes could be prepared; every other handled result type returns true. An
		/// unhandled BondModelResultType throws.
		/// </summary>
		private bool CreateScenesBondModelCheck(IDRModel2D model2D, CheckSetupData checkSetupData,
						DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
						CheckResultsData checkResultsData, IDRDResultNonLinear result)
		{
			Scene2D resultScene = null;
			Scene2D resultSceneTendon = null;
			// Only the vertical axis is scaled: with ExceededScaleZ = 3 a point (2, 1) maps to (2,
			// 3), and x is unchanged.
			Matrix matrix = new Matrix();
			matrix.Scale(1, dRDDrawingSetup.ExceededScaleZ);
			// The presenter calls below draw at this increment, while the Prepare calls receive
			// the raw ActualIncrementIndex from the setup.
			int increment = GetActualIncrementIndexFromSetup(result, checkSetupData);
			bool isAdvanced = DRDesignTemplatesTools.AdvancedModuleAvailable();
			Scene2D sceneLegend = null;
			bool reinforcementLabelSingle = dRDDrawingSetup.ReinforcementExtremeLabelSingleBar;
			//rebar
			IDictionary<Scene2D, ReinforcementScene> resultScenesReinf = PrepareSceneReinforcement(result, model2D, checkSetupData,
																					dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex,
																					checkSetupData.ArcLengthIncremetType, false, false,
																					false, reinforcementLabelSingle,
																					true, out Scene2D sceneLegendReinf);
			//tendon
			IDictionary<Scene2D, TendonScene> resultScenesTendon = new Dictionary<Scene2D, TendonScene>();
			// Without the advanced module the tendon dictionary stays empty and sceneLegend stays
			// null, so every tendon branch below is skipped.
			if (isAdvanced)
			{
				resultScenesTendon = PrepareSceneTendon(result, model2D, checkSetupData, dRDDrawingSetup,
															paletteSetting, checkSetupData.ActualIncrementIndex,
															checkSetupData.ArcLengthIncremetType,
															false, false, false, reinforcementLabelSingle,
															true, out sceneLegend);
			}
			//no reinforcement, no prestress
			if (resultScenesReinf.Count == 0 && resultScenesTendon.Count == 0)
			{
				return false;
			}

			// With both kinds present, the tendon entry stored under its own legend scene is
			// re-keyed to the rebar legend scene. The indexer needs sceneLegend to be a key of the
			// tendon dictionary, otherwise it throws KeyNotFoundException.
			if (resultScenesReinf.Count > 0 && resultScenesTendon.Count > 0)
			{
				TendonScene ts = resultScenesTendon[sceneLegend];
				resultScenesTendon.Remove(sceneLegend);
				resultScenesTendon.Add(sceneLegendReinf, ts);
			}
			else if (resultScenesReinf.Count == 0)
			{
				// With tendons only, the tendon legend scene takes the place of the rebar legend.
				sceneLegendReinf = sceneLegend;
			}

			bool drawMesh = dRDDrawingSetup.DrawMeshReinfMemberLabel;
			bool drawMeshNodeLabel = dRDDrawingSetup.DrawMeshReinfNodeLabel;
			bool reinfMesh = dRDDrawingSetup.DrawMeshReinf;
			Scene2D sceneLegendAll = null;
			// The reinforcement result scale from the check setup is passed to every value-drawing
			// call as its drawing scale.
			double eps = checkSetupData.ReinforcementResultScale;

			bool averageBond = dRDDrawingSetup.AverageValueBond;
			// Stress is the default. The switch maps the chosen result type to a bond value type,
			// or draws and stores the whole scene itself and returns.
			var typeValue = TypeValueBond.Stress;
			switch (dRDDrawingSetup.BondModelResultType)
			{
				// Check values are shown per point, so averaging is turned off for the check types
				// whatever the drawing setup says.
				case BondModelResultType.CheckStrain:
					typeValue = TypeValueBond.CheckStrain;
					averageBond = false;
					break;
				case BondModelResultType.CheckStress:
					typeValue = TypeValueBond.CheckStress;
					averageBond = false;
					break;
				case BondModelResultType.Stress:
					typeValue = TypeValueBond.Stress;
					break;
				case BondModelResultType.Eps:
					typeValue = TypeValueBond.Eps;
					break;
				// EndsN sets nothing here. It is drawn after the switch through DrawBondEndValue.
				case BondModelResultType.EndsN:
					break;
				// BondForce draws rebar strain plus bond end values at the fixed scale 500, and
				// tendon strain. It then adds mesh, registers the scenes and returns before the
				// shared code after the switch.
				case BondModelResultType.BondForce:
					if (resultScenesReinf.Count > 0)
					{
						DRResult1DPresenter.DrawReinforcementValue(resultScenesReinf, TypeValueReinforcement.RebarStrain, model2D,
																					result, eps, matrix, increment,
																					TypePresentationReinforcement.Reinforcement, false,
																					!dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref resultScene);

						// The legend scene returned through bondSceneLegend is kept only inside
						// this call and goes nowhere else.
						DRResult1DPresenter.DrawBondEndValue(resultScenesReinf, model2D, result, eps, matrix, increment, averageBond, 500d, !dRDDrawingSetup.DrawResultOnSegmentPart, out Scene2D bondSceneLegend);
					}
					if (resultScenesTendon.Count > 0)
					{
						DRResult1DPresenter.DrawTendonValue(resultScenesTendon, TypeValueReinforcement.RebarStrain, model2D,
																					result, eps, matrix, increment,
																					TypePresentationReinforcement.Reinforcement, false,
																					!dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref resultSceneTendon);
					}



					if (reinfMesh)
					{
						if (resultScenesReinf.Count > 0)
						{
							DRResult1DPresenter.DrawMesh(resultScenesReinf, model2D, result, drawMesh, drawMeshNodeLabel, matrix, true);
						}
						if (resultScenesTendon.Count > 0)
						{
							DRResult1DPresenter.DrawMesh(resultScenesTendon, model2D, result, drawMesh, drawMeshNodeLabel, matrix, true);
						}
					}

					if (resultScenesReinf.Count > 0)
					{
						// Registration happens per kind: the rebar dictionary with resultScene and
						// the tendon dictionary with resultSceneTendon, both under UlsStrength.
						sceneLegendAll = resultScenesReinf.FirstOrDefault().Key;
						ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.UlsStrength, checkSetupData, dRDDrawingSetup, resultScenesReinf, resultScene);
					}

					if (resultScenesTendon.Count > 0)
					{
						// ??= picks the first tendon scene only when no rebar scene was taken
						// above.
						sceneLegendAll ??= resultScenesTendon.FirstOrDefault().Key;
						ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.UlsStrength, checkSetupData, dRDDrawingSetup, resultScenesTendon, resultSceneTendon);
					}
						
					return true;
				// Same sequence as BondForce, but both kinds show the CheckBondForce value and no
				// bond end values are drawn.
				case BondModelResultType.CheckBondForce:
					if (resultScenesReinf.Count > 0)
					{
						DRResult1DPresenter.DrawReinforcementValue(resultScenesReinf, TypeValueReinforcement.CheckBondForce, model2D,
																					result, eps, matrix, increment,
																					TypePresentationReinforcement.Reinforcement, false,
																					!dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref resultScene);

					}
					if (resultScenesTendon.Count > 0)
					{
						DRResult1DPresenter.DrawTendonValue(resultScenesTendon, TypeValueReinforcement.CheckBondForce, model2D,
																					result, eps, matrix, increment,
																					TypePresentationReinforcement.Reinforcement, false,
																					!dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref resultSceneTendon);
					}



					if (reinfMesh)
					{
						if (resultScenesReinf.Count > 0)
						{
							DRResult1DPresenter.DrawMesh(resultScenesReinf, model2D, result, drawMesh, drawMeshNodeLabel, matrix, true);
						}
						if (resultScenesTendon.Count > 0)
						{
							DRResult1DPresenter.DrawMesh(resultScenesTendon, model2D, result, drawMesh, drawMeshNodeLabel, matrix, true);
						}
					}

					if (resultScenesReinf.Count > 0)
					{
						sceneLegendAll = resultScenesReinf.FirstOrDefault().Key;
						ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.UlsStrength, checkSetupData, dRDDrawingSetup, resultScenesReinf, resultScene);
					}

					if (resultScenesTendon.Count > 0)
					{
						sceneLegendAll ??= resultScenesTendon.FirstOrDefault().Key;
						ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.UlsStrength, checkSetupData, dRDDrawingSetup, resultScenesTendon, resultSceneTendon);
					}
					return true;
				// Any new BondModelResultType must get a case here, or building the scene throws.
				default:
					throw new NotImplementedException("CreateScenesBondModelCheck");
			}

			// EndsN draws end values for rebars only. Tendon scenes get no value layer, and the
			// out argument replaces resultScene.
			if (dRDDrawingSetup.BondModelResultType == BondModelResultType.EndsN)
			{
				double endValueScale = 500d;
				if (resultScenesReinf.Count > 0)
				{
					DRResult1DPresenter.DrawBondEndValue(resultScenesReinf, model2D, result, eps, matrix, increment, averageBond, endValueScale, !dRDDrawingSetup.DrawResultOnSegmentPart, out resultScene);
				}
			}
			else
			{
				// Stress, Eps, CheckStrain and CheckStress all reach this point and draw through
				// DrawBondValue with the mapped typeValue and averaging flag.
				if (resultScenesReinf.Count > 0)
				{
					DRResult1DPresenter.DrawBondValue(resultScenesReinf, typeValue, model2D, result, eps, matrix, increment, averageBond, false,
																				!dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref resultScene);
				}
				if (resultScenesTendon.Count > 0)
				{
					DRResult1DPresenter.DrawBondValue(resultScenesTendon, typeValue, model2D, result, eps, matrix, increment, averageBond, false,
																				!dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref resultSceneTendon);
				}
			}

			// The mesh overlay is drawn after the value layers and only when reinforcement mesh
			// drawing is enabled.
			if (reinfMesh)
			{
				if (resultScenesReinf.Count > 0)
				{
					DRResult1DPresenter.DrawMesh(resultScenesReinf, model2D, result, drawMesh, drawMeshNodeLabel, matrix, true);
				}
				if (resultScenesTendon.Count > 0)
				{
					DRResult1DPresenter.DrawMesh(resultScenesTendon, model2D, result, drawMesh, drawMeshNodeLabel, matrix, true);
				}
			}

			// The scenes are registered under UlsStrength whatever table is selected in the setup.
			if (resultScenesReinf.Count > 0)
			{
				ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.UlsStrength, checkSetupData, dRDDrawingSetup, resultScenesReinf, resultScene);
			}

			if (resultScenesTendon.Count > 0)
			{
				ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.UlsStrength, checkSetupData, dRDDrawingSetup, resultScenesTendon, resultSceneTendon);
			}

			return true;
		}


		/// <summary>
		/// Chooses the concrete or the reinforcement stress-limitation scene from the runtime type
		/// of the selected check's extreme result.
		/// </summary>
		private Scene2D GetResultSceneStressLimitation(IDRModel2D model2D, CheckSetupData checkSetupData,
					DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
					CheckResultsData checkResultsData, bool drawMesh, out Scene2D sceneLegend)
		{
			// Takes the first stress entry whose CheckType equals the selected sub-item. A null
			// checkResultsData gives null data.
			StressCheckResData data = checkResultsData?.Stress.Values.FirstOrDefault(x => x.CheckType == checkSetupData.SelectedCheckSubItem);

			if (data != null && data.Extreme != null)
			{
				if (data.Extreme is ConcreteStressCheckResDataOneCheck)
				{
					// The concrete path is given only the Wall2D parts of the member, and it
					// always passes true for mesh drawing.
					return GetResultSceneStressLimitationConcrete(model2D, checkSetupData,
															dRDDrawingSetup, paletteSetting, checkResultsData,
															model2D.Member.Parts.OfType<Wall2D>().ToList<MemberPart2D>(),
															true, out sceneLegend);
				}
				else if (data.Extreme is ReinforcementStressCheckResDataOneCheck)
				{

					// The reinforcement path is given every reinforcement of the member as the bar
					// list for extreme labels.
					return GetResultSceneStressLimitationReinforcement(model2D, checkSetupData,
															dRDDrawingSetup, paletteSetting, checkResultsData,
															model2D.Member.AllReinforcements.ToList(),
															out sceneLegend);
				}

				// An extreme of any other result type throws.
				throw new NotImplementedException("GetResultSceneStressLimitation");
			}

			// No matching entry, or no extreme: an empty scene with no legend is returned.
			sceneLegend = null;
			return new Scene2D();
		}

		/// <summary>
		/// Returns the concrete stress-limitation scene. It prefers a per-section scene when
		/// section results are requested and can be drawn, and otherwise uses the whole-member
		/// scene from the repository with overlays. Without a usable result, or when the scene has
		/// empty bounds, it returns the not-calculated scene.
		/// </summary>
		private Scene2D GetResultSceneStressLimitationConcrete(IDRModel2D model2D, CheckSetupData checkSetupData,
					DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
					CheckResultsData checkResultsData, IList<MemberPart2D> parts, bool drawMesh, out Scene2D sceneLegend)
		{

			sceneLegend = null;
			IDRDResultNonLinear result = null;
			// The result is looked up from the calculation case of the first concrete stress
			// entry. That entry is not necessarily the selected sub-item.
			if (checkResultsData != null && checkResultsData.Stress.Count > 0)
			{
				StressCheckResData firstStress = checkResultsData.Stress.Values.FirstOrDefault(c => c.ActualItemType == CheckSetupData.ItemTableType.Concrete);
				DRCalcCase calcCase = firstStress != null ? model2D.Cases.FirstOrDefault(c => c.Id == firstStress.CalcCaseId) : null;
				if (calcCase != null)
				{
					CheckDispatcher checkDispatcher = new CheckDispatcher(() => model2D, DataWs, DRDesignSetup);
					result = checkDispatcher.GetDRDResultForCalcCase(calcCase);
				}
			}

			if (result == null)
			{
				// Fallback when no case was found or the dispatcher gave no result: the SLS result
				// used for drawing.
				result = GetDRDResultForDrawing(model2D, checkSetupData, SyneLin.DRDesign.CombinationType.SLS, null);
			}

			if (result != null && result.HasResult)
			{
				// The increment depends on the SLS model type that GetSLSModelType derives from
				// the selected table and the setup's SLS model type.
				int increment = CheckDispatcher.GetActualIncrementIndexSLS(result, checkSetupData.ActualIncrementIndex, GetSLSModelType(checkSetupData.SelectedTable, checkSetupData.SLSModelType));
				StressCheckResData data = checkResultsData?.Stress.Values.FirstOrDefault(x => x.CheckType == checkSetupData.SelectedCheckSubItem);
				// The extreme records which model it was found in. Setting that model active on
				// the SLS result makes the drawn values match the extreme.
				string modelType = data?.Concrete?.Extreme != null ? data?.Concrete?.Extreme.ModelType : null;
				if (!string.IsNullOrEmpty(modelType))
				{
					(result as DRDResultSLS).SetActiveModel(CheckDispatcher.GetModelTypeFromStr(modelType));
				}

				// Section results need all four conditions: the setup flag, at least one result
				// section, and the advanced module.
				if (checkSetupData.DrawSectionResults && DataWs.ResultSections != null && DataWs.ResultSections.Count > 0 && DRDesignTemplatesTools.AdvancedModuleAvailable())
				{
					// The prepared part scenes are stored in the class field
					// allResultScenesConcrete, not in a local.
					allResultScenesConcrete = PrepareSceneConcreteParts(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting,
																												checkSetupData.ActualIncrementIndex,
																												checkSetupData.ArcLengthIncremetType,
																												dRDDrawingSetup.DrawInputLoad, false);
					if (allResultScenesConcrete.Count == 0)
					{
						return new Scene2D();
					}

					Scene2D sceneLegendSection = allResultScenesConcrete.FirstOrDefault().Key;

					// When the section scene is built, the field is cleared and the first part
					// scene is returned. Otherwise the method goes on to the whole-member scene
					// below.
					if (GetResultSceneConcreteCheckInSectuon(model2D, checkSetupData, dRDDrawingSetup, result,
																			increment, sceneLegendSection, dRDDrawingSetup.ConcreteUlsResultCutType,
																			out sceneLegend))
					{
						allResultScenesConcrete.Clear();
						return sceneLegendSection;
					}
				}

				// The builder is passed as a delegate with the same parameter list as
				// CreateScenesStressLimitationConcrete.
				Scene2D resultScene = GetResultSceneFromRepository(model2D, checkSetupData, dRDDrawingSetup, paletteSetting,
															checkResultsData, result, CreateScenesStressLimitationConcrete, out sceneLegend);

				if (resultScene == null)
				{
					return new Scene2D();
				}

				Matrix matrix = new Matrix();
				matrix.Scale(1, dRDDrawingSetup.ExceededScaleZ);

				// Overlays are drawn in model-wide mode (wsGeomDataId -1), so input load, model
				// reinforcement and member names are all eligible.
				if (data != null && data.Concrete != null)
				{
					var concreteData = data.Concrete.Extreme;
					DrawAddItemsInConcreteCheckScene(model2D, checkSetupData, dRDDrawingSetup, paletteSetting,
														result, concreteData, parts, matrix, resultScene, increment, -1,
														CheckSLSType.CheckStress, CheckMaterialType.Concrete);
				}

				// A scene with empty bounds is treated like a missing result and replaced by the
				// not-calculated scene.
				if (!resultScene.Bounds.IsEmpty)
				{
					return resultScene;
				}
			}

			return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
		}


		/// <summary>
		/// Prepares the concrete part scenes, draws either the utilisation ratio or the stress on
		/// them, adds the mesh and registers them under the selected table. Returns false only when
		/// no part scene could be prepared.
		/// </summary>
		private bool CreateScenesStressLimitationConcrete(IDRModel2D model2D, CheckSetupData checkSetupData,
							DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
							CheckResultsData checkResultsData, IDRDResultNonLinear result)
		{
			Scene2D resultSceneConcrete = null;
			Matrix matrix = new Matrix();
			matrix.Scale(1, dRDDrawingSetup.ExceededScaleZ);
			int increment = CheckDispatcher.GetActualIncrementIndexSLS(result, checkSetupData.ActualIncrementIndex, GetSLSModelType(checkSetupData.SelectedTable, checkSetupData.SLSModelType));

			var resultScenesConcrete = PrepareSceneConcreteParts(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting,
			checkSetupData.ActualIncrementIndex,
			checkSetupData.ArcLengthIncremetType,
			dRDDrawingSetup.DrawInputLoad, false);

			if (resultScenesConcrete.Count == 0)
			{
				return false;
			}

			
			// Both lookups use the calculation case's predefined check combination. If either is
			// null, no values are drawn, but the mesh is still added, the scenes are registered
			// and true is returned.
			OneCheck resultCheck = GetSLSResultCheck(CheckSLSType.CheckStress, CheckMaterialType.Concrete, result.CalcCase.PredefinedCheckCombination);
			CheckValue2D checkValue2D = GetCheckValue2D(CheckSLSType.CheckStress, CheckMaterialType.Concrete, result.CalcCase.PredefinedCheckCombination);
			if (resultCheck != null && checkValue2D != null)
			{
				switch (dRDDrawingSetup.StressLimitationResultType)
				{
					case StressLimitationResultType.CheckValue:
						// The check ratio is drawn with an empty component name and the
						// check-value converter, at the maximum per member.
						DRCheck2DPresenter.DrawPartValue(resultScenesConcrete,
													 checkValue2D,
													 string.Empty,
													 new CI.Common.UnitConverters.CheckValueConverter(),
													 TypeLocationResult2D.MaxAtMember, false,
													 model2D, result, matrix, increment, true,
													 PaletteType.RealDesign, "σc/σlim", ref resultSceneConcrete);
						break;

					case StressLimitationResultType.Sigma:
						// Here the "sigma2" component is drawn through the stress converter, so
						// the legend shows stress units rather than a ratio.
						DRCheck2DPresenter.DrawPartValue(resultScenesConcrete,
													checkValue2D, "sigma2",
													 new CI.Common.UnitConverters.StressConverter(),
													 TypeLocationResult2D.MaxAtMember, false,
													 model2D, result, matrix, increment, true,
													 PaletteType.RealDesign, "σc", ref resultSceneConcrete);
						break;

					default:
						// Reached only when both lookups succeeded and the setup holds a result
						// type other than CheckValue or Sigma.
						throw new NotImplementedException("CreateScenesStressLimitationConcrete");
				}
			}

			// The finite-element mesh and the Voronoi mesh are drawn together, with the same label
			// flags.
			if (dRDDrawingSetup.DrawMesh)
			{
				bool drawMesh = dRDDrawingSetup.DrawMeshMemberLabel;
				bool drawMeshNodeLabel = dRDDrawingSetup.DrawMeshNodeLabel;
				DRResult2DPresenter.DrawMesh(resultScenesConcrete, model2D, result, drawMesh, drawMeshNodeLabel, matrix, true);
				DRResult2DPresenter.DrawVoronoiMesh(resultScenesConcrete, model2D, result, drawMesh, drawMeshNodeLabel, matrix, true);
			}

			ResultSceneRepository.AddResultScene(checkSetupData.SelectedTable, checkSetupData, dRDDrawingSetup, resultScenesConcrete, resultSceneConcrete);
			return true;
		}

		/// <summary>
		/// Adds overlays to a concrete check scene. A negative wsGeomDataId means the whole model:
		/// input load, model reinforcement and member names. A positive one draws reinforcement
		/// only for that geometry and marks the labels accordingly. With 0, the model-wide items
		/// are skipped and the section flag stays false.
		/// </summary>
		private void DrawAddItemsInConcreteCheckScene(IDRModel2D model2D, CheckSetupData checkSetupData,
														DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
														IDRDResultNonLinear result,
														BaseCheckResData checkResultData, IList<MemberPart2D> parts,
														Matrix matrix, Scene2D scene, int increment, int wsGeomDataId,
														CheckSLSType checkType = CheckSLSType.NotDefined,
														CheckMaterialType matType = CheckMaterialType.NotDefined)
		{
			if (dRDDrawingSetup.DrawInputLoad && wsGeomDataId < 0)
			{
				PresentInputLoad(model2D, result, scene, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType);
			}

			if (dRDDrawingSetup.DrawReinfocement)
			{
				var presenterSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
				presenterSetup.DrawReinforcement = true;
				// Model-wide reinforcement goes through DRModel2DPresenter; a specific geometry
				// uses the local overload that takes the id.
				if (wsGeomDataId < 0)
				{
					DRModel2DPresenter.PresentReinforcementInParts(model2D, scene, presenterSetup);
				}
				else
				{
					PresentReinforcementInParts(model2D, scene, dRDDrawingSetup, paletteSetting, wsGeomDataId);
				}
			}

			if (dRDDrawingSetup.DisplayMemberLabel && wsGeomDataId < 0)
			{
				PresentMemberNames(model2D, scene, dRDDrawingSetup, paletteSetting);
			}

			// No extreme labels are added when the setup asks for no result or the ULS result type
			// is Strain2Eq.
			if (checkSetupData.ResultLabelExtreme != ResultLabelExtreme.NoResult && dRDDrawingSetup.ConcreteUlsResultType != ConcreteUlsResultType.Strain2Eq)
			{
				switch (checkSetupData.SelectedTable)
				{
					case CheckSetupData.TypeTable.UlsStrength:
					case CheckSetupData.TypeTable.Auxiliary:
						{
							// A value of -1 or lower means no label value applies to the current
							// ULS result type, so no label is added.
							int drawResultType = TypeLabelValueUlsStrengthConcrete(dRDDrawingSetup);

							if (drawResultType <= -1)
							{
								break;
							}

							// The same Element2DValue is passed for both label values.
							AddLabelExtremeConcrete(scene, matrix, result, parts, increment, (SyneLin.DRDesign.Element2DValue)drawResultType, (SyneLin.DRDesign.Element2DValue)drawResultType, true, true, checkSetupData.LabelExtremeTextHeight, checkSetupData.SelectedTable);
							break;
						}

					case CheckSetupData.TypeTable.StressLimitation:
					case CheckSetupData.TypeTable.CrackWidth:
						{
							// The last argument is true only for a positive wsGeomDataId. Tables
							// other than the four listed get no extreme labels.
							AddLabelExtremeConcreteCheck(scene, matrix, dRDDrawingSetup, result, checkResultData, parts, increment, checkType, matType, Colors.Black, checkSetupData.LabelExtremeTextHeight, wsGeomDataId > 0);
							break;
						}
				}
			}
		}

		/// <summary>
		/// Returns the reinforcement stress-limitation scene with load, reinforcement, member-name
		/// and extreme-label overlays, or the not-calculated scene when no result is available.
		/// </summary>
		private Scene2D GetResultSceneStressLimitationReinforcement(IDRModel2D model2D, CheckSetupData checkSetupData,
					DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
					CheckResultsData checkResultsData, IList<IReinforcement2D> bars, out Scene2D sceneLegend)
		{
			sceneLegend = null;

			IDRDResultNonLinear result = null;
			if (checkResultsData != null && checkResultsData.Stress.Count > 0)
			{
				// As in the concrete path, the calculation case comes from the first reinforcement
				// stress entry, with the SLS drawing result as the fallback.
				StressCheckResData firstStress = checkResultsData.Stress.Values.FirstOrDefault(c => c.ActualItemType == CheckSetupData.ItemTableType.Reinforcement);
				DRCalcCase calcCase = firstStress != null ? model2D.Cases.FirstOrDefault(c => c.Id == firstStress.CalcCaseId) : null;
				if (calcCase != null)
				{
					CheckDispatcher checkDispatcher = new CheckDispatcher(() => model2D, DataWs, DRDesignSetup);
					result = checkDispatcher.GetDRDResultForCalcCase(calcCase);
				}
			}

			if (result == null)
			{
				result = GetDRDResultForDrawing(model2D, checkSetupData, SyneLin.DRDesign.CombinationType.SLS, null);
			}

			if (result != null && result.HasResult)
			{
				StressCheckResData data = checkResultsData?.Stress.Values.FirstOrDefault(x => x.CheckType == checkSetupData.SelectedCheckSubItem);
				// The model type is taken from the reinforcement extreme, so the active SLS model
				// matches the labelled extreme.
				string modelType = data?.Reinforcement?.Extreme != null ? data?.Reinforcement?.Extreme.ModelType : null;
				if (!string.IsNullOrEmpty(modelType))
				{
					(result as DRDResultSLS).SetActiveModel(CheckDispatcher.GetModelTypeFromStr(modelType));
				}

				// The builder delegate is CreateScenesStressLimitationReinforcement; a null scene
				// yields an empty scene.
				Scene2D resultScene = GetResultSceneFromRepository(model2D, checkSetupData, dRDDrawingSetup, paletteSetting,
															checkResultsData, result, CreateScenesStressLimitationReinforcement, out sceneLegend);

				if (resultScene == null)
				{
					return new Scene2D();
				}

				//present input load
				if (dRDDrawingSetup.DrawInputLoad)
				{
					PresentInputLoad(model2D, result, resultScene, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType);
				}

				if (dRDDrawingSetup.DrawReinfocement)
				{
					var presenterSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
					presenterSetup.DrawReinforcement = true;
					// Reinforcement is drawn with its result diameter, unlike the concrete
					// overlay.
					presenterSetup.ReinforcementResultDiameter = true;
					DRModel2DPresenter.PresentReinforcementInParts(model2D, resultScene, presenterSetup);
				}

				if (dRDDrawingSetup.DisplayMemberLabel)
				{
					PresentMemberNames(model2D, resultScene, dRDDrawingSetup, paletteSetting);
				}


				Matrix matrix = new Matrix();
				matrix.Scale(1, dRDDrawingSetup.ExceededScaleZ);
				// The increment is computed the same way as in the concrete path, from the
				// selected table and SLS model type.
				int increment = CheckDispatcher.GetActualIncrementIndexSLS(result, checkSetupData.ActualIncrementIndex, GetSLSModelType(checkSetupData.SelectedTable, checkSetupData.SLSModelType));
				if (checkSetupData.ResultLabelExtreme != ResultLabelExtreme.NoResult)
				{
					if (data != null && data.Reinforcement != null)
					{
						ReinforcementStressCheckResDataOneCheck checkData = data.Reinforcement.Extreme;
						StressLimitationResultType drawResultType = dRDDrawingSetup.StressLimitationResultType;
						// The StressLimitationResultType value is cast to int and passed as both
						// label kinds, with both boolean flags false.
						AddLabelExtremeReinforcementCheck(resultScene, matrix, result, bars, increment,
															(int)drawResultType, (int)drawResultType,
															false, false, checkData, checkSetupData.LabelExtremeTextHeight);
					}
				}

				// The scene is returned even when its bounds are empty, unlike the concrete path,
				// which then returns the not-calculated scene.
				return resultScene;
			}

			return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
		}

		// End of the class.
	}
}
