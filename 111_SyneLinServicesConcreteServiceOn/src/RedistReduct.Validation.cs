/*
 * Builds and stores the shear-force redistribution and reduction results of a design member for
 * one combination, and keeps a few helpers used around that work.
 * BuildAndSaveRedistributionResults2 fetches or creates the stored check result, then walks the
 * supports, runs RedistReductCalc on the left and right sections of each one, and turns each
 * outcome into a result through CreateRedistReductResult. ValidateAdjacentSpansRatio marks inner
 * supports whose neighbouring spans differ too much, and those supports end up with a
 * RatioOfAdjacentSpans non-conformity instead of a calculation. The remaining helpers log the
 * critical combinations and run the shear reduction in both planes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using CI.Geometry2D;
using GALVENO.Results.Checks;
using GALVENO.Services.CheckResults;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.Services.Concrete.ServiceOne.Results;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.NonConformity;
using GALVENO.Services.NonConformity.Concrete;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Loading;
using PrideZa.Diagnostics;

namespace SyneLin.Services.Concrete.ServiceOne;

public abstract partial class RedistReduct : IRedistReduct
{
	private void BuildAndSaveRedistributionResults2(DesignMemberWrapper designMemberWr, SupportCollection supports, CombiDescription combiDescription, SingleCheckProject rcsProject, RcsSectionBuilder.SectionsInSupportCollection sections, ICheckResultStorage checkResultStorage, ICalculationSetup setup)
	{
		Guid checkTypeGuid = CheckIdManager.GetCheckType(GetType());
		// The stored result for this check type, member and combination is reused when present, so
		// repeated calls add to the same objects instead of creating duplicates.
		ICheckResult1D val = checkResultStorage.GetCheckResult1D(checkTypeGuid, designMemberWr.DesignMember, combiDescription) as ICheckResult1D;
		if (val == null)
		{
			val = CheckResultFactory.CreateCheckResult1D(designMemberWr.DesignMember, combiDescription, checkTypeGuid);
			checkResultStorage.AddCheckResult1D(val);
		}
		// Only the first result check is considered; if it is missing or of another type, the cast
		// yields null and a fresh member result is added.
		ResultRedistReductDesignMember resultRedistReductDesignMember = val.GetResultsChecks().FirstOrDefault() as ResultRedistReductDesignMember;
		if (resultRedistReductDesignMember == null)
		{
			resultRedistReductDesignMember = new ResultRedistReductDesignMember(checkTypeGuid);
			val.AddResultCheck(resultRedistReductDesignMember);
		}
		foreach (Support support in supports)
		{
			// The support collection is created lazily, on the first support, so a member with no
			// supports keeps Supports as null.
			if (resultRedistReductDesignMember.Supports == null)
			{
				resultRedistReductDesignMember.Supports = new ResultSupportCollection();
			}
			// Existing support results are matched by SupportOrigin.Index rather than by
			// reference, so a support object rebuilt for another combination still finds its
			// earlier result.
			ResultRedistReductInSupport resultRedistReductInSupport = resultRedistReductDesignMember.Supports.FirstOrDefault((IResultRedistReductInSupport s) => ((SupportBase)s.Support).SupportOrigin.Index == support.SupportOrigin.Index) as ResultRedistReductInSupport;
			if (resultRedistReductInSupport == null)
			{
				resultRedistReductInSupport = new ResultRedistReductInSupport(checkTypeGuid, support.SupportOrigin);
				resultRedistReductDesignMember.Supports.Add(resultRedistReductInSupport);
			}
			if (support.BucklingCases != null || (support.BucklingCases != null && support.BucklingCases.Any()))
			{
				// The section lookup compares the support with ==, and a support with no matching
				// sections is skipped without adding any result or non-conformity.
				RcsSectionBuilder.SectionsInSupport sectionsInSupport = sections.FirstOrDefault((RcsSectionBuilder.SectionsInSupport sInSupport) => sInSupport.Support == support);
				if (sectionsInSupport == null)
				{
					continue;
				}
				if (sectionsInSupport.SectionsLeft != null)
				{
					// A null calculation result leaves any earlier left result in place untouched.
					ResULSRedistributionOneCombi resULSRedistributionOneCombi = RedistReductCalc(combiDescription, sectionsInSupport.SectionsLeft, rcsProject);
					if (resULSRedistributionOneCombi != null)
					{
						ResultRedistReduct resultRedistReduct = CreateRedistReductResult(support, resULSRedistributionOneCombi, checkTypeGuid);
						if (resultRedistReductInSupport.LeftSection != null)
						{
							resultRedistReduct.RebarResult = resultRedistReductInSupport.LeftSection.RebarResult;
							// A previous result for this side already exists, so its rebar,
							// tension and original shear force carry over into the new result.
							resultRedistReduct.TensionResult = resultRedistReductInSupport.LeftSection.TensionResult;
							resultRedistReduct.DesignShearForceBefore = resultRedistReductInSupport.LeftSection.DesignShearForceBefore;
						}
						resultRedistReductInSupport.LeftSection = resultRedistReduct;
					}
				}
				if (sectionsInSupport.SectionsRight != null)
				{
					// Mirrors the left side, including the carry-over of rebar, tension and the
					// original shear force from an earlier right result.
					ResULSRedistributionOneCombi resULSRedistributionOneCombi2 = RedistReductCalc(combiDescription, sectionsInSupport.SectionsRight, rcsProject);
					if (resULSRedistributionOneCombi2 != null)
					{
						ResultRedistReduct resultRedistReduct2 = CreateRedistReductResult(support, resULSRedistributionOneCombi2, checkTypeGuid);
						if (resultRedistReductInSupport.RightSection != null)
						{
							resultRedistReduct2.RebarResult = resultRedistReductInSupport.RightSection.RebarResult;
							resultRedistReduct2.TensionResult = resultRedistReductInSupport.RightSection.TensionResult;
							resultRedistReduct2.DesignShearForceBefore = resultRedistReductInSupport.RightSection.DesignShearForceBefore;
						}
						resultRedistReductInSupport.RightSection = resultRedistReduct2;
					}
				}
				// Each calculation flag on the support adds the matching evaluator to every side
				// that holds a result, so a side that was never calculated gets no entry.
				if (ContainsInfo(support, RedistCalcInfo.MzDifferentSigns))
				{
					INonConformity item = ((INotExecutedBase)setup).Evaluators.FirstOrDefault(et => et.GetType() == typeof(RedistMzDifferentSigns));
					if (resultRedistReductInSupport.LeftSection != null)
					{
						resultRedistReductInSupport.LeftSection.NonConformities.Add(item);
					}
					if (resultRedistReductInSupport.RightSection != null)
					{
						resultRedistReductInSupport.RightSection.NonConformities.Add(item);
					}
				}
				if (ContainsInfo(support, RedistCalcInfo.MyDifferentSigns))
				{
					INonConformity item2 = ((INotExecutedBase)setup).Evaluators.FirstOrDefault(et => et.GetType() == typeof(RedistMyDifferentSigns));
					if (resultRedistReductInSupport.LeftSection != null)
					{
						resultRedistReductInSupport.LeftSection.NonConformities.Add(item2);
					}
					if (resultRedistReductInSupport.RightSection != null)
					{
						resultRedistReductInSupport.RightSection.NonConformities.Add(item2);
					}
				}
				if (ContainsInfo(support, RedistCalcInfo.DeltaMNotEqual))
				{
					INonConformity item3 = ((INotExecutedBase)setup).Evaluators.FirstOrDefault(et => et.GetType() == typeof(RedistDeltaMNotEqual));
					if (resultRedistReductInSupport.LeftSection != null)
					{
						resultRedistReductInSupport.LeftSection.NonConformities.Add(item3);
					}
					if (resultRedistReductInSupport.RightSection != null)
					{
						resultRedistReductInSupport.RightSection.NonConformities.Add(item3);
					}
				}
			}
			else
			{
				// Reached when the support has no buckling cases; the evaluator is taken from the
				// setup by exact runtime type.
				INonConformity item4 = ((INotExecutedBase)setup).Evaluators.FirstOrDefault(et => et.GetType() == typeof(RatioOfAdjacentSpans));
				// One result object is created here, and when the support has both beams, the left
				// and right sides hold that same instance.
				ResultRedistReduct resultRedistReduct3 = new ResultRedistReduct(checkTypeGuid);
				resultRedistReduct3.NonConformities.Add(item4);
				if (support.FirstConnectedBeam != null)
				{
					resultRedistReductInSupport.LeftSection = resultRedistReduct3;
				}
				if (support.SecondConnectedBeam != null)
				{
					resultRedistReductInSupport.RightSection = resultRedistReduct3;
				}
			}
		}
	}

	/// <summary>
	/// Copies the calculation outcome into a new result: the combination, the redistribution flag,
	/// the reduction type, the critical-section shear force and the reduction moment built from the
	/// My and Mz values of FDat.
	/// </summary>
	private static ResultRedistReduct CreateRedistReductResult(Support support, ResULSRedistributionOneCombi rcsResult, Guid checkTypeGuid)
	{
		ResultRedistReduct resultRedistReduct = new ResultRedistReduct(checkTypeGuid);
		resultRedistReduct.Combination = rcsResult.Combination;
		resultRedistReduct.WasRedistributed = rcsResult.NRedist;
		resultRedistReduct.ReductionTypeX = rcsResult.Reduction;
		resultRedistReduct.CriticalSectionDesignShearForce = rcsResult.CriticalSectionDesignShearForce;
		resultRedistReduct.ShearForceReductionMoment = new Moment((double)rcsResult.FDat.My, (double)rcsResult.FDat.Mz);
		// This rebar result is replaced in the caller when an earlier result for the same side
		// exists.
		resultRedistReduct.RebarResult = ResULSRedistributionOneCombi.CreateRebarResult(rcsResult.SetupRCS.Section.RebarsBars);
		if (rcsResult.NonConformities.Count() > 0)
		{
			resultRedistReduct.NonConformities.AddRange(rcsResult.NonConformities);
		}
		// Only supports without a buckling support type get an axis factor of 1.0, on Y or Z
		// according to their buckling direction; any other direction sets neither axis.
		if (support.BucklingSupportType == BucklingSupportType.None)
		{
			switch (support.BucklingDir)
			{
			case BucklingDirection.Y:
				resultRedistReduct.SetAxisY(1.0);
				break;
			case BucklingDirection.Z:
				resultRedistReduct.SetAxisZ(1.0);
				break;
			}
		}
		return resultRedistReduct;
	}

	/// <summary>
	/// Runs the span check separately on the Y and Z support collections of every design member in
	/// the dictionary.
	/// </summary>
	private static void ValidateAdjacentSpansRatio(DesignMemberSupportsDictionary supports)
	{
		foreach (DesignMemberSupports value in supports.Values)
		{
			ValidateSpans(value.SupportsY);
			ValidateSpans(value.SupportsZ);
		}
	}

	private static void ValidateSpans(SupportCollection supports)
	{
		// Only inner supports are checked, skipping the first and last, because those are the ones
		// with a beam on both sides; with four supports, indices 1 and 2 are tested.
		for (int i = 1; i < supports.Count - 1; i++)
		{
			Support support = supports[i];
			// Ratio of the second span to the first; for spans of 4 and 10 the ratio is 2.5, which
			// falls outside 0.5 to 2.0, while 6 over 4 gives 1.5 and passes.
			double num = support.SecondConnectedBeam.Length / support.FirstConnectedBeam.Length;
			if (num < 0.5 || num > 2.0)
			{
				// A failing support is only marked invalid here and is never set back to valid.
				support.IsValid = false;
			}
		}
	}

	private static void LogCriticalCombinations(IDictionary<IDesignMember, IList<CombiDescription>> combinations)
	{
		ideaLogger.Debug(StringResources.CriticalCombinationsStartFormat, (object[])null);
		// A null or empty dictionary logs a single empty-set message after the start message and
		// then returns.
		if (combinations == null || combinations.Count == 0)
		{
			ideaLogger.Debug(StringResources.CriticalCombinationsEmpty, (object[])null);
			return;
		}
		foreach (KeyValuePair<IDesignMember, IList<CombiDescription>> item in combinations)
		{
			// Each member is logged by name together with its hash code, so two members with the
			// same name can still be told apart in the log.
			ideaLogger.Debug(string.Format(StringResources.CriticalCombinationsFormatInfoForMember, ((DesignMemberBase)item.Key).Name, item.Key.GetHashCode()), (object[])null);
			foreach (CombiDescription item2 in item.Value)
			{
				ideaLogger.Debug(string.Format(StringResources.CriticalCombinationsFormatInfo, item2.Name, item2.LoadCaseName, item2.CombinationName, item2.ComName, item2.ForceType), (object[])null);
			}
		}
	}

	private void CalculateShearForceReduction(IServiceInputParam serviceInputParam, DesignMemberWrapper designMember, IConcreteMemberData memberData, ICalculationSetup setup, List<Tuple<double, Support>> supportsY, List<Tuple<double, Support>> supportsZ, CombiDescription combiDescription, ForcesMap forces, ref ReductionItems reductions)
	{
		// Runs the plane overload first for the XY projection with the Y supports and then for XZ
		// with the Z supports; both calls share the same reductions by ref, so the second adds to
		// what the first produced.
		CalculateShearForceReduction(serviceInputParam, Projection2D.XY, designMember, memberData, setup, supportsY, combiDescription, forces, ref reductions);
		CalculateShearForceReduction(serviceInputParam, Projection2D.XZ, designMember, memberData, setup, supportsZ, combiDescription, forces, ref reductions);
	}
}
