/*
 * Turns design calculation cases into solver load cases on the shared analysis model and fills
 * those cases with loads. AddLoadCases registers load groups and builds one solver case per
 * calculation case. CollectSolverLoadCases splits a single calculation case into sub-cases keyed
 * by SubCaseType, and either puts them in a caller-owned per-case map or adds them to the model
 * directly. AddImpulseLoadCases then takes that sub-case map and loads each sub-case from its own
 * impulse list. Every loading path runs the same four steps in the same order: line loads,
 * DispatchLoads, ApplyLoadImpulses2, then ApplyLoadImpulses.
 */
using AnalysisModel;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using Singletons;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{

	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// Registers the load groups first, then one solver load case per calculation case, using
		/// the calculation case's LoadCaseId as the solver id.
		/// </summary>
		private void AddLoadCases(IList<SyneLin.DRDesign.DRCalcCase> calcCases, bool prepareStabilityAnalyses)
		{
			// Distinct keeps each group id to a single Add, even when many calculation cases share
			// a group.
			foreach (int item in (from cc in calcCases
							select cc.LoadGroupId into mlg
							select mlg).Distinct().ToList())
			{
				// The group name comes from the first calculation case with that id; other cases
				// in the same group are not consulted.
				analysisModel.GetLoadGroups().Add(item, calcCases.FirstOrDefault((SyneLin.DRDesign.DRCalcCase cc) => cc.LoadGroupId == item).LoadGroupName);
			}
			foreach (SyneLin.DRDesign.DRCalcCase item2 in calcCases)
			{
				bool isActiveNonconformity = nonConformities.IsActiveNonconformity(item2);
				SolverLoadCase solverLoadCase = new SolverLoadCase();
				solverLoadCase.SetId(item2.LoadCaseId);
				// The case is placed in the model before any loads are applied to it.
				analysisModel.GetSolverLoadCases().Add(solverLoadCase);
				ApplyLineLoadImpulses(solverLoadCase, item2.AllLoadImpulses);
				// The two flags passed here are always opposite: true and false when preparing
				// stability analyses, false and true otherwise.
				DispatchLoads(solverLoadCase, item2.AllLoadImpulses, prepareStabilityAnalyses, !prepareStabilityAnalyses);
				ApplyLoadImpulses2(solverLoadCase, item2.AllLoadImpulses);
				ApplyLoadImpulses(solverLoadCase, item2.AllLoadImpulses);
			}
		}

		/// <summary>
		/// True only for Model2D cases that either carry second-part impulses or belong to a 2D
		/// model with at least one member part; every other calc type gets false.
		/// </summary>
		private bool NeedsFreeLoadCase(SyneLin.DRDesign.DRCalcCase calcCase)
		{
			if (calcCase.CalcType == CalcCaseType.Model2D)
			{
				if (!calcCase.LoadImpulsesSecondPart.Any())
				{
					return model2D.MemberParts.Count() > 0;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds the solver sub-cases for one calculation case and reports their ids. When
		/// mapCalcCase2SolverLoadCase is given, new cases are appended to that case's list, which
		/// is created on first use, instead of being added to the model.
		/// loadCaseType2SolverLoadCaseMap receives one entry per sub-case type created, and
		/// AddImpulseLoadCases later looks sub-cases up there.
		/// </summary>
		private void CollectSolverLoadCases(SyneLin.DRDesign.DRCalcCase calcCase, bool prepareStabilityAnalyses, out IList<int> solverLoadCaseIds, out IDictionary<SubCaseType, AnalysisModel.SolverLoadCase> loadCaseType2SolverLoadCaseMap, IDictionary<SyneLin.DRDesign.DRCalcCase, IList<AnalysisModel.SolverLoadCase>> mapCalcCase2SolverLoadCase)
		{
			bool isActiveNonconformity = nonConformities.IsActiveNonconformity(calcCase);
			solverLoadCaseIds = new List<int>();
			loadCaseType2SolverLoadCaseMap = new Dictionary<SubCaseType, AnalysisModel.SolverLoadCase>();
			// Because of this flag, the Part2nd sub-case is never created while preparing
			// stability analyses.
			bool flag = !prepareStabilityAnalyses && NeedsFreeLoadCase(calcCase);
			IList<AnalysisModel.SolverLoadCase> value;
			IList<AnalysisModel.SolverLoadCase> value2;
			AnalysisModel.SolverLoadCase solverLoadCase;
			IList<AnalysisModel.SolverLoadCase> value3;
			AnalysisModel.SolverLoadCase solverLoadCase2;
			IList<AnalysisModel.SolverLoadCase> value4;
			AnalysisModel.SolverLoadCase solverLoadCase3;
			SubCaseType key;
			IList<AnalysisModel.SolverLoadCase> value5;
			if (calcCase.CalcType == CalcCaseType.Model2D)
			{
				if (flag)
				{
					AnalysisModel.SolverLoadCase solverLoadCase4 = new SolverLoadCase();
					solverLoadCase4.SetId(SubCaseTypeToIndex(SubCaseType.Part2nd));
					if (prepareStabilityAnalyses)
					{
						solverLoadCase4.SetCaseType(CaseType.StabilityAnalysis);
					}
					if (mapCalcCase2SolverLoadCase != null)
					{
						if (!mapCalcCase2SolverLoadCase.TryGetValue(calcCase, out value2))
						{
							value2 = new List<AnalysisModel.SolverLoadCase>();
							mapCalcCase2SolverLoadCase.Add(calcCase, value2);
						}
						value2.Add(solverLoadCase4);
					}
					else
					{
						analysisModel.GetSolverLoadCases().Add(solverLoadCase4);
					}
					loadCaseType2SolverLoadCaseMap.Add(SubCaseType.Part2nd, solverLoadCase4);
				}
				// Example: take a non-stability Model2D case with no second-part impulses, in a
				// model with member parts, with non-empty LoadImpulses and empty LoadImpulses2nd.
				// It yields Part2nd and Part1 entries, and the fallback below is skipped.
				if (calcCase.LoadImpulses.Any())
				{
					solverLoadCase = new SolverLoadCase();
					solverLoadCase.SetId(SubCaseTypeToIndex(SubCaseType.Part1));
					if (prepareStabilityAnalyses)
					{
						solverLoadCase.SetCaseType(CaseType.StabilityAnalysis);
					}
					if (mapCalcCase2SolverLoadCase != null)
					{
						if (!mapCalcCase2SolverLoadCase.TryGetValue(calcCase, out value3))
						{
							value3 = new List<AnalysisModel.SolverLoadCase>();
							mapCalcCase2SolverLoadCase.Add(calcCase, value3);
						}
						value3.Add(solverLoadCase);
					}
					else
					{
						analysisModel.GetSolverLoadCases().Add(solverLoadCase);
					}
					loadCaseType2SolverLoadCaseMap.Add(SubCaseType.Part1, solverLoadCase);
				}
				if (calcCase.LoadImpulses2nd.Any())
				{
					solverLoadCase2 = new SolverLoadCase();
					solverLoadCase2.SetId(SubCaseTypeToIndex(SubCaseType.Part1st));
					if (prepareStabilityAnalyses)
					{
						// Part1st is marked with the second stability case type, unlike Part1.
						solverLoadCase2.SetCaseType(CaseType.StabilityAnalysis2nd);
					}
					if (mapCalcCase2SolverLoadCase != null)
					{
						if (!mapCalcCase2SolverLoadCase.TryGetValue(calcCase, out value4))
						{
							value4 = new List<AnalysisModel.SolverLoadCase>();
							mapCalcCase2SolverLoadCase.Add(calcCase, value4);
						}
						value4.Add(solverLoadCase2);
					}
					else
					{
						analysisModel.GetSolverLoadCases().Add(solverLoadCase2);
					}
					loadCaseType2SolverLoadCaseMap.Add(SubCaseType.Part1st, solverLoadCase2);
				}
				// Ensures a Model2D case always yields at least one sub-case, so the map lookup at
				// the end finds a list; with no impulses and no Part2nd, an empty Part1 case is
				// created.
				if (loadCaseType2SolverLoadCaseMap.Count == 0)
				{
					solverLoadCase3 = new SolverLoadCase();
					solverLoadCase3.SetId(SubCaseTypeToIndex(SubCaseType.Part1));
					if (prepareStabilityAnalyses)
					{
						solverLoadCase3.SetCaseType(CaseType.StabilityAnalysis);
					}
					if (mapCalcCase2SolverLoadCase != null)
					{
						if (!mapCalcCase2SolverLoadCase.TryGetValue(calcCase, out value5))
						{
							value5 = new List<AnalysisModel.SolverLoadCase>();
							mapCalcCase2SolverLoadCase.Add(calcCase, value5);
						}
						value5.Add(solverLoadCase3);
					}
					else
					{
						analysisModel.GetSolverLoadCases().Add(solverLoadCase3);
					}
					loadCaseType2SolverLoadCaseMap.Add(SubCaseType.Part1, solverLoadCase3);
				}
			}
			else
			{
				AnalysisModel.SolverLoadCase solverLoadCase5 = new SolverLoadCase();
				key = SubCaseType.Part1;
				// Each non-2D calc type listed here maps to a fixed id and sub-case key; any other
				// type keeps key Part1 and gets no SetId call.
				switch (calcCase.CalcType)
				{
					case CalcCaseType.SecondOrderSecondPart:
						solverLoadCase5.SetId(1);
						key = SubCaseType.Part2nd;
						break;
					case CalcCaseType.LinearFirstPart:
						solverLoadCase5.SetId(2);
						key = SubCaseType.Part1;
						break;
					case CalcCaseType.SecondOrderFirstPart:
						solverLoadCase5.SetId(3);
						key = SubCaseType.Part1st;
						break;
				}
				if (mapCalcCase2SolverLoadCase != null)
				{
					if (!mapCalcCase2SolverLoadCase.TryGetValue(calcCase, out value))
					{
						value = new List<AnalysisModel.SolverLoadCase>();
						mapCalcCase2SolverLoadCase.Add(calcCase, value);
					}
					value.Add(solverLoadCase5);
				}
				else
				{
					analysisModel.GetSolverLoadCases().Add(solverLoadCase5);
				}
				loadCaseType2SolverLoadCaseMap.Add(key, solverLoadCase5);
			}
			if (mapCalcCase2SolverLoadCase != null)
			{
				// Lists every case stored for this calculation case, including any added by
				// earlier calls that used the same map.
				foreach (AnalysisModel.SolverLoadCase item in mapCalcCase2SolverLoadCase[calcCase])
				{
					solverLoadCaseIds.Add(item.GetId());
				}
				return;
			}
			// Without a map, the ids are those of all solver cases in the model, not only the ones
			// created in this call.
			foreach (AnalysisModel.ISolverLoadCase solverLoadCase6 in analysisModel.GetSolverLoadCases())
			{
				solverLoadCaseIds.Add(solverLoadCase6.GetId());
			}
		}

		/// <summary>
		/// Loads each sub-case from its own impulse list; an empty list leaves its sub-case
		/// untouched. The map must already contain the key for every non-empty list, as built by
		/// CollectSolverLoadCases for the same calculation case.
		/// </summary>
		private void AddImpulseLoadCases(SyneLin.DRDesign.DRCalcCase calcCase, IDictionary<SubCaseType, AnalysisModel.SolverLoadCase> loadCaseType2SolverLoadCaseMap)
		{
			bool isActiveNonconformity = nonConformities.IsActiveNonconformity(calcCase);
			if (calcCase.LoadImpulsesSecondPart.Any())
			{
				// For a non-stability Model2D case, a non-empty second-part list makes
				// NeedsFreeLoadCase true, so a Part2nd entry was created.
				AnalysisModel.SolverLoadCase solverLoadCase = loadCaseType2SolverLoadCaseMap[SubCaseType.Part2nd];
				ApplyLineLoadImpulses(solverLoadCase, calcCase.LoadImpulsesSecondPart);
				// Both DispatchLoads flags are false here, unlike in AddLoadCases.
				DispatchLoads(solverLoadCase, calcCase.LoadImpulsesSecondPart, false, false);
				ApplyLoadImpulses2(solverLoadCase, calcCase.LoadImpulsesSecondPart);
				ApplyLoadImpulses(solverLoadCase, calcCase.LoadImpulsesSecondPart);
			}
			if (calcCase.LoadImpulses.Any())
			{
				AnalysisModel.SolverLoadCase solverLoadCase2 = loadCaseType2SolverLoadCaseMap[SubCaseType.Part1];
				ApplyLineLoadImpulses(solverLoadCase2, calcCase.LoadImpulses);
				DispatchLoads(solverLoadCase2, calcCase.LoadImpulses, false, false);
				ApplyLoadImpulses2(solverLoadCase2, calcCase.LoadImpulses);
				ApplyLoadImpulses(solverLoadCase2, calcCase.LoadImpulses);
			}
			if (calcCase.LoadImpulses2nd.Any())
			{
				AnalysisModel.SolverLoadCase solverLoadCase3 = loadCaseType2SolverLoadCaseMap[SubCaseType.Part1st];
				ApplyLineLoadImpulses(solverLoadCase3, calcCase.LoadImpulses2nd);
				DispatchLoads(solverLoadCase3, calcCase.LoadImpulses2nd, false, false);
				ApplyLoadImpulses2(solverLoadCase3, calcCase.LoadImpulses2nd);
				ApplyLoadImpulses(solverLoadCase3, calcCase.LoadImpulses2nd);
			}
		}

		/// <summary>
		/// Returns null when the member part has no mesh input in memberPartValues; otherwise wraps
		/// that mesh input's id and agent in a new free load.
		/// </summary>
		private WelmeVan.AnalysisFreeLoad GetMemberFreeLoad(SyneLin.DRDesign.MemberPart2D memberPart2D)
		{
			MeshInputModel value;
			if (!memberPartValues.TryGetValue(memberPart2D, out value))
			{
				return null;
			}
			return new WelmeVan.AnalysisFreeLoad(value.GetId(), value.GetAgent(), 2);
		}
	}
}
