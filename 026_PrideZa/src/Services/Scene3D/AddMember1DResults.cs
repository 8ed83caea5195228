/*
 * Draws internal-force diagrams in the 3D scene for the 1D members linked to the current
 * selection. ExecuteTask resolves selected connection points and substructures to design members,
 * then matches their check-view items to structure members by ID. ReadResults removes earlier
 * result drawings and finds the dangerous combinations for the selected loading. For every section
 * of every collected member, it records the minimum and maximum value over those combinations.
 * Both curves are scaled to one shared largest absolute value and added to the target model and to
 * the cache.
 */
using AnalysisModel;
using CI.Common;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Loading;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Results;
using SyneLin.OpenModel.Result;
using SyneLin.Presentation.Scene3D;
using SyneLin.WsBaseCore.Eventing;
using PrideZa.Services.Scene3D;
using PrideZa.Store;
using PrideZa.Store.Presentation;
using PrideZa.Store.States;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PrideZa.Services.Scene3D
{
	/// <summary>
	/// Scene builder task that reads presentation data and adds ResultsBeamDrawData3D items to the
	/// target model, mirroring each added item in the cache list.
	/// </summary>
	public class AddMember1DResults : ISceneBuilderTask<IPresentationData, SceneBuilderSetup>
	{
		/// <summary>
		/// Collects structure members keyed by their container key, so a member reached through
		/// several selected items or design members is stored once.
		/// </summary>
		public void ExecuteTask(IPresentationData source, SceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			IContainerStorage store = source.GetStore();
			// Members here are found by comparing their ID with the check-view item IDs, not by
			// container key.
			IReadOnlyDictionary<int, IMember1D> container = store.GetContainer<IMember1D>().Items;
			Dictionary<int, IMember1D> dictionary = new Dictionary<int, IMember1D>();
			foreach (SelectedItem item in source.GetSelection())
			{
				// Only connection points and substructures add members; every other selected type
				// is skipped.
				if (typeof(IConnectionPoint) == item.TypeId)
				{
					foreach (IConnectedMember item2 in store.GetContainer<IConnectionPoint>().Get(item.Id).ConnectedMembers)
					{
						// Connected members that are not DesignMember instances give no check-view
						// data and are ignored.
						if (!(item2.Member is DesignMember designMember))
						{
							continue;
						}
						foreach (IModelItem item3 in designMember.GetCheckMemberSingleViewData3D())
						{
							// Linear scan of all members for each check-view item; the first
							// member with a matching ID wins and the scan stops there.
							foreach (KeyValuePair<int, IMember1D> item4 in container)
							{
								if (item4.Value.ID == item3.ID)
								{
									dictionary[item4.Key] = item4.Value;
									break;
								}
							}
						}
					}
				}
				else
				{
					if (!(typeof(ISubStructure) == item.TypeId))
					{
						continue;
					}
					foreach (IDesignMemberInSubStructure item5 in store.GetContainer<ISubStructure>().Get(item.Id).CheckData.DesignMembers)
					{
						foreach (IModelItem item6 in item5.DesignMember.GetCheckMemberSingleViewData3D())
						{
							foreach (KeyValuePair<int, IMember1D> item7 in container)
							{
								if (item7.Value.ID == item6.ID)
								{
									dictionary[item7.Key] = item7.Value;
									break;
								}
							}
						}
					}
				}
			}
			// The collected set may be empty, and ReadResults still runs so that old result
			// drawings are removed.
			ReadResults(source, setup, dictionary, source.GetProjectData().ServiceInputParam, target, cache);
		}

		/// <summary>
		/// Replaces the scene's result drawings for the given members, loads and disposes a PhiR
		/// analysis model when none is set, and grows sceneSetup.ResultsGraph.MaxAbsValue.
		/// </summary>
		private static void ReadResults(IPresentationData source, SceneBuilderSetup sceneSetup, IReadOnlyDictionary<int, IMember1D> memsStructure, IServiceInputParam serviceInputParam, IDataModel target, List<IModelItem> cache)
		{
			List<IModelItem> children = target.GetChildren();
			// Every earlier result drawing is removed before any check, so turning results off or
			// finding no combinations leaves the scene without diagrams.
			List<IModelItem> list = children.Where((IModelItem x) => x is ResultsBeamDrawData3D).ToList();
			if (list.Count() > 0)
			{
				bool flag = target.RemoveRange(list);
				// The whole cache is cleared, not only the removed drawings, and only when at
				// least one drawing was found.
				cache.Clear();
			}
			if (!source.GetResultsSetup().InternalForces.ShowResults)
			{
				return;
			}
			IStructuralModel model = source.GetModel();
			ResultsProvider1DInternalForces providerWithResults = serviceInputParam.GetResultsProvider();
			// Records whether this call owns the analysis model, so that only a model loaded here
			// is disposed later.
			bool loadAnalysisModel = serviceInputParam.AnalysisModel == null;
			if (loadAnalysisModel)
			{
				// Takes the first PhiR analysis model and loads both the model and its results
				// from the same project subdirectory.
				IAnalysisModelDescriptor analysisModelDescriptor = serviceInputParam.Project.AnalysisModels.GetAnalysisModels(AnalysisType.PhiR).FirstOrDefault();
				if (analysisModelDescriptor != null)
				{
					string analysisModelDirectory = Path.Combine(serviceInputParam.ProjectDataDirectory, DefaultFileNames.AnalysisModelDirectory, analysisModelDescriptor.ID);
					serviceInputParam.AnalysisSettings.AnalysisModelDescriptor = analysisModelDescriptor;
					serviceInputParam.AnalysisModel = AnalysisModelSerializer.Load(analysisModelDirectory);
					serviceInputParam.AnalysisModel.LoadResults(analysisModelDirectory);
				}
			}
			// Without a descriptor, whether found now or set earlier, there are no results to
			// draw.
			if (serviceInputParam.AnalysisSettings.AnalysisModelDescriptor == null)
			{
				return;
			}
			List<ResultsBeamDrawData3D> drawDataList = new List<ResultsBeamDrawData3D>();
			// Fallback annotation with empty labels, used when the selected graph is none of the
			// six handled quantities.
			IResultsProperty resultsGraphSettingsVS = new ResultsAnnotationItem(string.Empty, string.Empty, 0, ColorTableSettings.HotCold, -1f, GraphDirection.MessageNormalOnly);
			InternalForces1D graph = source.GetResultsSetup().InternalForces.Graph;
			string text = graph.ToString();
			graph = source.GetResultsSetup().InternalForces.Graph;
			// Each quantity gets its own color table, sign factor and graph direction; N and Vz
			// share the same settings.
			switch (graph)
			{
			case InternalForces1D.Mx:
			case InternalForces1D.My:
				resultsGraphSettingsVS = new ResultsAnnotationItem(text, text, 0, ColorTableSettings.HotCold, -1f, GraphDirection.MessageNormalOnly);
				break;
			case InternalForces1D.Mz:
				resultsGraphSettingsVS = new ResultsAnnotationItem(text, text, 0, ColorTableSettings.HotCold, -1f, GraphDirection.Up);
				break;
			case InternalForces1D.Vz:
				resultsGraphSettingsVS = new ResultsAnnotationItem(text, text, 0, ColorTableSettings.MinMax, 1f, GraphDirection.MessageNormalOnly);
				break;
			case InternalForces1D.N:
				resultsGraphSettingsVS = new ResultsAnnotationItem(text, text, 0, ColorTableSettings.MinMax, 1f, GraphDirection.MessageNormalOnly);
				break;
			case InternalForces1D.Vy:
				resultsGraphSettingsVS = new ResultsAnnotationItem(text, text, 0, ColorTableSettings.MinMax, -1f, GraphDirection.Up);
				break;
			}
			ResultsServiceSettings resultsServiceSettings = new ResultsServiceSettings();
			resultsServiceSettings.Model = model;
			resultsServiceSettings.CalculationSettings = serviceInputParam.CalculationSettings;
			resultsServiceSettings.ServiceInputParam = serviceInputParam;
			resultsServiceSettings.ResultSettings = null;
			// These settings give the ResultsData that GetBeamResultsData3D uses below, separate
			// from the combination settings built next.
			resultsServiceSettings.ResultProperty = CheckResultsSettings.ResultsProperty_GlobalRes1D;
			ResultsServiceSettings serviceSettings = resultsServiceSettings;
			ResultsSettings resultsSettings = new ResultsSettings();
			resultsSettings.TypeResults = TypeResults.V2;
			ResultsSettings result1Section = resultsSettings;
			ResultsSettingsGlobal resultsSettingsGlobal = new ResultsSettingsGlobal();
			resultsSettingsGlobal.TypeForces = TypeForces.First;
			ResultsSettingsGlobal resultsSettingsGlobalVSMb1 = resultsSettingsGlobal;
			GALVENO.Results.InternalForcesSettings internalForcesSettingsVSMb1 = new GALVENO.Results.InternalForcesSettings();
			internalForcesSettingsVSMb1.Graph1D = source.GetResultsSetup().InternalForces.Graph1D;
			resultsSettingsGlobalVSMb1.InternalForces = internalForcesSettingsVSMb1;
			result1Section.ResultsSettingsGlobal = resultsSettingsGlobal;
			serviceSettings.ResultSettings1D = resultsSettings;
			IResultsData resultsData = resultsServiceSettings.GetResultsService().ResultsData;
			// All six force components are marked dangerous, so combinations are searched for
			// every one of them.
			IDangerousCombiSetup dangerousCombiSetup = model.Loading.CreateDangerousCombiSetup();
			dangerousCombiSetup.Add(DangerousItem.N);
			dangerousCombiSetup.Add(DangerousItem.Vy);
			dangerousCombiSetup.Add(DangerousItem.Vz);
			dangerousCombiSetup.Add(DangerousItem.Mx);
			dangerousCombiSetup.Add(DangerousItem.My);
			dangerousCombiSetup.Add(DangerousItem.Mz);
			ResultsSettings resultsSettings2 = new ResultsSettings();
			resultsSettings2.ResultsSettingsGlobal = new ResultsSettingsGlobal();
			ResultsSettings combiResultsSettings = resultsSettings2;
			combiResultsSettings.ResultsSettingsGlobal.TypeForces = TypeForces.First;
			combiResultsSettings.ResultsSettingsGlobal.InternalForces.Graph1D = source.GetResultsSetup().InternalForces.Graph1D;
			foreach (KeyValuePair<int, IMember1D> item in memsStructure)
			{
				// The member list limits the results service and the dangerous-combination search
				// to the collected members.
				combiResultsSettings.Members.Add(item.Value);
			}
			bool initialized = providerWithResults.ResultsService.Init(combiResultsSettings);
			serviceInputParam.Project.Refresh();
			IResultClass resultClass = null;
			GALVENO.UI.Results.InternalForcesSettings internalForcesSettings = source.GetResultsSetup().InternalForces;
			// A selected loading that is already a result class is used as is; otherwise it is
			// wrapped in a new one-item result class.
			if (internalForcesSettings.SelectedLoading != null && internalForcesSettings.SelectedLoading is IResultClass)
			{
				resultClass = internalForcesSettings.SelectedLoading as IResultClass;
			}
			else
			{
				IResultClass newResultClass = serviceInputParam.Project.LoadingFactory.CreateResultClass();
				ISelectionItemForResults selectionItem = serviceInputParam.Project.LoadingFactory.CreateSelectionItemForResults();
				selectionItem.Item = internalForcesSettings.SelectedLoading as ILibraryItem;
				// A combination input is evaluated as a combination; anything else is evaluated as
				// a load case.
				if (internalForcesSettings.SelectedLoading is ICombiInput)
				{
					selectionItem.TypeClassEvaluation = TypeClassEvaluation.Combination;
				}
				else
				{
					selectionItem.TypeClassEvaluation = TypeClassEvaluation.LoadCase;
				}
				selectionItem.Update();
				newResultClass.Items.Add(selectionItem);
				combiResultsSettings.ResultsSettingsGlobal.Loading.Item = newResultClass;
				resultClass = newResultClass;
			}
			// The dangerous combinations are the candidates scanned at each section for the
			// envelope below.
			IList<CombiDescription> combinations = model.Loading.GetDangerousCombinations(serviceInputParam.Project, providerWithResults.ResultsService.GetResultsData(TypeResults.V2), combiResultsSettings, combiResultsSettings.Members.ToList(), resultClass, dangerousCombiSetup);
			// With no combinations there is nothing to envelope, so a model loaded here is
			// released before returning.
			if (combinations.Count == 0)
			{
				if (loadAnalysisModel)
				{
					serviceInputParam.AnalysisModel?.Dispose();
					serviceInputParam.AnalysisModel = null;
				}
				return;
			}
			// Reused across all members, sections and combinations; each
			// CalcResMember1DInternalForcesItem call fills it through the ref parameter.
			Member1DInternalForces member1DInternalForces = null;
			foreach (KeyValuePair<int, IMember1D> item in memsStructure)
			{
				IMember1D member1D = item.Value;
				// Minimum-envelope curve; it gets a point at every section.
				ResultsBeamDrawData3D beamResultsData3D = member1D.GetBeamResultsData3D(serviceInputParam.AnalysisModel, resultsData, resultsGraphSettingsVS, isExtremeSearch: false);
				beamResultsData3D.Graph1D = source.GetResultsSetup().InternalForces.Graph1D;
				beamResultsData3D.LineColor = GraphColors.Minimum;
				beamResultsData3D.FillColor = GraphColors.Minimum;
				beamResultsData3D.TextColor = GraphColors.Minimum;
				beamResultsData3D.MaxGraphValue = double.MaxValue;
				ResultsBeamDrawData3D beamResultsData3DVS = beamResultsData3D;
				// Maximum-envelope curve, built with the same settings but drawn in the maximum
				// color.
				ResultsBeamDrawData3D inverse3DVS = member1D.GetBeamResultsData3D(serviceInputParam.AnalysisModel, resultsData, resultsGraphSettingsVS, isExtremeSearch: false);
				inverse3DVS.Graph1D = source.GetResultsSetup().InternalForces.Graph1D;
				inverse3DVS.LineColor = GraphColors.Maximum;
				inverse3DVS.FillColor = GraphColors.Maximum;
				inverse3DVS.TextColor = GraphColors.Maximum;
				inverse3DVS.MaxGraphValue = double.MaxValue;
				ResultsBeamDrawData3D force3DVS = inverse3DVS;
				// Set once any section has a maximum that differs from its minimum; only then is
				// the maximum curve added to the scene.
				bool flag = false;
				Member member = new Member();
				member.Id = member1D.ID;
				member.MemberType = MemberType.Member1D;
				ResultOnMember resultOnMember = new ResultOnMember(member, SyneLin.OpenModel.Result.ResultType.InternalForces);
				int numberOfSections = providerWithResults.ResultsService.GetNumberOfSections(member1D);
				for (int i = 0; i < numberOfSections; i++)
				{
					ResultOnSection resultOnSection = new ResultOnSection();
					resultOnSection.AbsoluteRelative = AbsoluteRelative.Absolute;
					ResultOnSection res2Section = resultOnSection;
					// Index pair that addresses section i of the member.
					FEMIdent op = new FEMIdent(true, 0)
					{
						Inx = i,
						Inx2 = 0
					};
					IIdentSection identSection = null;
					// Fills identSection through the ref parameter; its position is the section's
					// x coordinate on both curves.
					providerWithResults.ResultsService.GetSectionResults(TypeResults.V2, member1D, op, ref identSection);
					res2Section.Position = identSection.Position;
					beamResultsData3DVS.AddXdef(res2Section.Position);
					double? minValue = null;
					double? maxValue = null;
					// Points the results service at each combination in turn, sets the extreme
					// mode to Section and reads the forces at section i.
					for (int k = 0; k < combinations.Count; k++)
					{
						CombiDescription combiDescription = combinations[k];
						providerWithResults.ResultsService.ResultsSettings.ResultsSettingsGlobal.Loading.Item = combiDescription;
						providerWithResults.ResultsService.ResultsSettings.ResultsSettingsGlobal.InternalForces.Graph1D = source.GetResultsSetup().InternalForces.Graph1D;
						providerWithResults.ResultsService.ResultsSettings.ResultsSettingsGlobal.Extreme = ResultsExtreme.Section;
						providerWithResults.CalcResMember1DInterForcesItem(member1D, i, ref combiDescription, ref member1DInternalForces);
						double val2 = GetVal(member1DInternalForces, source.GetResultsSetup().InternalForces.Graph);
						// The first combination sets both bounds, and later ones widen them; for
						// example, values 3, -5 and 2 give a minimum of -5 and a maximum of 3.
						if (!minValue.HasValue)
						{
							minValue = val2;
						}
						if (!maxValue.HasValue)
						{
							maxValue = val2;
						}
						if (minValue.GetValueOrDefault() > val2)
						{
							minValue = val2;
						}
						if (maxValue.GetValueOrDefault() < val2)
						{
							maxValue = val2;
						}
					}
					// minValue always has a value here because the return on an empty combination list
					// guarantees at least one pass through the loop above.
					beamResultsData3DVS.AddValAtXdef(0, new double[1] { minValue.Value });
					// A maximum point is added only where it differs from the minimum by more than
					// 1E-10, so the maximum curve may have fewer points than the minimum curve.
					if (!NumberUtils.AreEqual(minValue.Value, maxValue.Value, 1E-10))
					{
						force3DVS.AddXdef(res2Section.Position);
						force3DVS.AddValAtXdef(0, new double[1] { maxValue.Value });
						flag = true;
					}
					// The largest magnitude at this section, for example 5 for a minimum of -5 and
					// a maximum of 3, raises the scene's running maximum, which is not reset here.
					double val3 = Math.Max(Math.Abs(minValue.Value), Math.Abs(maxValue.Value));
					sceneSetup.ResultsGraph.MaxAbsValue = Math.Max(val3, sceneSetup.ResultsGraph.MaxAbsValue);
				}
				drawDataList.Add(beamResultsData3DVS);
				if (flag)
				{
					drawDataList.Add(force3DVS);
				}
			}
			// All curves share the range 0 to the largest absolute value, so diagrams of different
			// members use the same scale.
			foreach (ResultsBeamDrawData3D item2 in drawDataList)
			{
				item2.SetRange(0.0, sceneSetup.ResultsGraph.MaxAbsValue);
				target.Add(item2);
				cache.Add(item2);
			}
			// Disposes and clears only a model that this call loaded, leaving a model passed in by
			// the caller in place.
			if (loadAnalysisModel)
			{
				IAnalysisModel analysisModel = serviceInputParam.AnalysisModel;
				analysisModel?.Dispose();
				serviceInputParam.AnalysisModel = null;
			}
		}

		/// <summary>
		/// Picks the force component for the selected graph; My and Mz are negated, and an
		/// unhandled graph value gives NaN.
		/// </summary>
		private static double GetVal(Member1DInternalForces member1DInternalForces, InternalForces1D internalForces1D)
		{
			switch (internalForces1D)
			{
			case InternalForces1D.My:
				return -member1DInternalForces.My;
			case InternalForces1D.Mx:
				return member1DInternalForces.Mx;
			case InternalForces1D.Mz:
				return -member1DInternalForces.Mz;
			case InternalForces1D.N:
				return member1DInternalForces.N;
			case InternalForces1D.Vz:
				return member1DInternalForces.Vz;
			case InternalForces1D.Vy:
				return member1DInternalForces.Vy;
			default:
				return double.NaN;
			}
		}
	}
}
