/*
 * Small predicates and projections that LINQ queries elsewhere in RcsSectionBuilder can take as
 * method-group delegates. Most classes hold a target value in a public field, which the caller
 * must set before passing the bound method on. Each method fetches a value through a static helper
 * and compares it with that field using ==. SelectionPredicates needs no field and caches one
 * delegate of its own. RcsSectionFilter and SectionCleanupClosure also change section containers,
 * and they log exceptions instead of rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Holders;
using GALVENO.Analysis;
using CI.ConcreteStructureCalculation;
using CI.DataModel;
using GALVENO.Results;
using CI.ServiceTypes.Base;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using CI.SingleCheckProject;
using SyneLin.StructModel.Libraries.ConstructionStage;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using CI.Structures;
using SyneLin.ConcreteBuilder.Builder;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Loading;
using SyneLin.StructModel.Libraries.CrossSection;
using PrideZa.Plugin;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	public partial class RcsSectionBuilder
	{
		private sealed partial class SelectionPredicates
		{
			/// <summary>
			/// Identity projection: returns the stage unchanged, so it can act as a key or element
			/// selector.
			/// </summary>
			internal IConstructionStage ReturnStage(IConstructionStage stage)
			{
				return stage;
			}

			internal bool IsTypeResultTwo(KeyValuePair<GALVENO.StructModel.Loading.TypeResultsClass, IResultClass> pair)
			{
				// Keeps a pair only when the key read through RiverHolder equals Combination; all
				// other result kinds are filtered out.
				return RiverHolder.Evaluate(ref pair) == GALVENO.StructModel.Loading.TypeResultsClass.Combination;
			}

			internal IModelItem GetCombinationInput(CombiDescription description)
			{
				return description.CombinationInput;
			}

			internal bool IsAnchorageZoneInput(InputLoadInComponent input)
			{
				// A null input returns false without calling Keel; otherwise the method is true
				// only when Keel yields an InputLoadAnchorageZone.
				if (input != null)
				{
					return Keel.Invoke(input) is InputLoadAnchorageZone;
				}
				return false;
			}

			internal List<CombiCoefficient> GetCombiRule(CombiDescription description)
			{
				return description.CombiRule;
			}

			internal bool HasNonZeroLcCoeff(CombiCoefficient coefficient)
			{
				// Returns the negation of SingletonHolder103 for LcCoeff at tolerance 1e-09f, so
				// it drops every coefficient that helper accepts at that tolerance.
				return !SingletonHolder103.Evaluate(coefficient.LcCoeff, 1e-09f);
			}

			internal bool HasMember1DItems(IConstructionStage stage)
			{
				// The delegate is built from Instance.IsMember1D on first use and kept in
				// cachedMember1DPredicate for later calls. Any stops at the first IMember1D and
				// returns false for a stage with no items.
				return ModelItemsHolder.Invoke(StageMembersHolder.Invoke(stage)).Any(cachedMember1DPredicate ?? (cachedMember1DPredicate = Instance.IsMember1D));
			}

			internal bool IsMember1D(IModelItem item)
			{
				return item is IMember1D;
			}

			internal IConstructionStage ReturnStageCopy(IConstructionStage stage)
			{
				return stage;
			}

			internal bool IsActiveLoadCase(ILoadCase loadCase)
			{
				// SingletonHolder120 is consulted only when Holder058 passes; a case that passes
				// but has subtype SecondaryEffect is still rejected.
				if (Holder058.Invoke(loadCase))
				{
					return SingletonHolder120.Invoke(loadCase) != GALVENO.StructModel.Loading.LoadCaseSubType.SecondaryEffect;
				}
				return false;
			}

			internal ILoadCase GetTendonLoadCase(ITendon tendon)
			{
				return InstanceHolder3.Invoke(tendon);
			}
		}

		private sealed class CrossSectionMatcher
		{
			/// <summary>
			/// Compared by value with the uint from Tympanum; it is zero until a caller sets it.
			/// </summary>
			public uint TargetCrossSectionId;

			internal bool IsTargetCrossSection(CrossSectionRS crossSection)
			{
				return Tympanum.Invoke(crossSection) == TargetCrossSectionId;
			}
		}

		private sealed class StageMatcher
		{
			/// <summary>
			/// On these interface-typed operands, == is reference equality, so a pair matches only
			/// when its key is this very stage instance.
			/// </summary>
			public IConstructionStage TargetStage;

			internal bool MatchesStageLcp(KeyValuePair<IConstructionStage, lcpType> pair)
			{
				return StageLcpKeyHolder.Evaluate(ref pair) == TargetStage;
			}

			internal bool MatchesCrossSectionPartStage(ICrossSectionPartInfo partInfo)
			{
				// Matches a part whose stage, read through SingletonHolder0253, is the same
				// instance as TargetStage.
				return SingletonHolder0253.Invoke(partInfo) == TargetStage;
			}
		}

		private sealed class StageLcpFilter
		{
			/// <summary>
			/// Same comparison as StageMatcher.MatchesStageLcp; because each instance holds its own
			/// stage, separate filters can target different stages at once.
			/// </summary>
			public IConstructionStage TargetStage;

			internal bool MatchesStageLcpPair(KeyValuePair<IConstructionStage, lcpType> pair)
			{
				return StageLcpKeyHolder.Evaluate(ref pair) == TargetStage;
			}
		}

		private sealed class StageLcpPredicate
		{
			public IConstructionStage TargetStage;

			internal bool MatchesStageKeyPair(KeyValuePair<IConstructionStage, lcpType> pair)
			{
				return StageLcpKeyHolder.Evaluate(ref pair) == TargetStage;
			}
		}

		private sealed class ValueToleranceChecker
		{
			/// <summary>
			/// The bound that every method below compares against, always with a fixed tolerance of
			/// 1e-06.
			/// </summary>
			public double ToleranceTarget;

			internal bool IsNearTargetValueA(ValuePossition position)
			{
				// Methods A and B use ApproxGreater, C and D use ApproxBelow, and E and F use
				// InstanceHolder482. Within each pair the bodies are identical.
				return ApproxGreater.Evaluate(SingletonHolder035.Evaluate(ref position), ToleranceTarget, 1e-06);
			}

			internal bool IsNearTargetValueB(ValuePossition position)
			{
				return ApproxGreater.Evaluate(SingletonHolder035.Evaluate(ref position), ToleranceTarget, 1e-06);
			}

			internal bool IsNearTargetValueC(ValuePossition position)
			{
				return ApproxBelow.Evaluate(SingletonHolder035.Evaluate(ref position), ToleranceTarget, 1e-06);
			}

			internal bool IsNearTargetValueD(ValuePossition position)
			{
				return ApproxBelow.Evaluate(SingletonHolder035.Evaluate(ref position), ToleranceTarget, 1e-06);
			}

			internal bool IsNearTargetValueE(ValuePossition position)
			{
				return InstanceHolder482.Evaluate(SingletonHolder035.Evaluate(ref position), ToleranceTarget, 1e-06);
			}

			internal bool IsNearTargetValueF(ValuePossition position)
			{
				return InstanceHolder482.Evaluate(SingletonHolder035.Evaluate(ref position), ToleranceTarget, 1e-06);
			}
		}

		private sealed class RcsSectionFilter
		{
			public IContainer<ISingleCheckSection> SingleCheckSections;
			public IContainer<IReinforcedSection> ReinforcedSections;
			public Func<IReinfSectionProxy, bool> ReinfProxyPredicate;

			internal bool HasNoMatchingSingleCheck(IReinfSectionProxy proxy)
			{
				// A new matcher is created for each call. The result is true when no single check
				// section refers to this same proxy instance, and also when the container yields
				// no sections.
				ProxySectionMatcher matcher = new ProxySectionMatcher();
				matcher.ProxySection = proxy;
				return !InstanceHolder1423.Invoke(InstanceHolder085.Invoke(SingleCheckSections)).Any(matcher.MatchesProxySection);
			}

			internal void ReleaseReinforcedSections()
			{
				try
				{
					// Calls Holder036 on ReinforcedSections with false. Any exception is logged
					// with resource text 1522 and swallowed, so the caller continues.
					Holder036.Invoke(ReinforcedSections, false);
				}
				catch (Exception ex)
				{
					LogExceptionChain(ex, ResourceLookup.GetString(1522));
				}
			}
		}

		private sealed class ProxySectionMatcher
		{
			public IReinfSectionProxy ProxySection;

			internal bool MatchesProxySection(ISingleCheckSection section)
			{
				return SectionProxyHolder.Invoke(section) == ProxySection;
			}
		}

		private sealed class SectionCleanupClosure
		{
			public IReinfSectionProxy SectionProxy;
			/// <summary>
			/// Supplies the ReinforcedSections container. If this field is null, the resulting
			/// NullReferenceException is caught and logged like any other failure.
			/// </summary>
			public RcsSectionFilter SectionBuilderContext;

			internal void ExecuteSectionCleanup()
			{
				try
				{
					// The as cast gives null when SectionProxy is not an IModelItem, and that null
					// goes straight to ModelItemIdHolder.
					ContainerRemoveHolder.Invoke(SectionBuilderContext.ReinforcedSections, ModelItemIdHolder.Invoke(SectionProxy as IModelItem));
				}
				catch (Exception ex)
				{
					LogExceptionChain(ex, ResourceLookup.GetString(1522));
				}
			}
		}

		private sealed class CheckPositionMatcher
		{
			public CheckPosition CheckPosition;

			internal bool MatchesPositionSection(Tuple<IMember1DSection, IEnumerable<CombiDescription>> item)
			{
				// Matches the tuple whose section, read through InstanceHolder111, equals the
				// value SingletonHolder0252 returns for CheckPosition.
				return InstanceHolder111.Invoke(item) == SingletonHolder0252.Invoke(CheckPosition);
			}
		}

		private sealed class CoefficientMatcher
		{
			public CombiCoefficient TargetCoefficient;

			internal bool MatchesCoefficientLc(SectionSource source)
			{
				// Reads TargetCoefficient.Lc on every call, so a null TargetCoefficient throws
				// NullReferenceException.
				return LoadCaseCaster.Invoke(InstanceHolder138.Invoke(source)) == TargetCoefficient.Lc;
			}
		}

		private sealed class CssComponentMatcher
		{
			public int TargetComponentId;
			public Func<ICssComponent, bool> ComponentPredicate;

			internal bool MatchesComponentId(ICssComponent component)
			{
				// Plain int comparison of the value SharedHolder096 reads from the component with
				// TargetComponentId.
				return SharedHolder096.Invoke(component) == TargetComponentId;
			}
		}

		private sealed class CrossSectionPartTupleMatcher
		{
			public Tuple<IConstructionStage, double> StagePartTuple;

			internal bool MatchesStagePartEntry(KeyValuePair<int, ICrossSectionPartInfo> entry)
			{
				// Compares the stage of the entry's part info with the stage read from
				// StagePartTuple through InstanceHolder045; the tuple's double is not read here.
				return SingletonHolder0253.Invoke(Holder051.Evaluate(ref entry)) == InstanceHolder045.Invoke(StagePartTuple);
			}
		}

		private sealed class CrossSectionPartFilters
		{
			public Tuple<IConstructionStage, double> StagePartTuple;
			public Func<KeyValuePair<int, ICrossSectionPartInfo>, bool> FirstPartPredicate;
			public Func<KeyValuePair<int, ICrossSectionPartInfo>, bool> SecondPartPredicate;

			internal bool MatchesPartStageA(KeyValuePair<int, ICrossSectionPartInfo> entry)
			{
				// MatchesPartStageB has the same body, so both give the same answer for the same
				// entry.
				return SingletonHolder0253.Invoke(Holder051.Evaluate(ref entry)) == InstanceHolder045.Invoke(StagePartTuple);
			}

			internal bool MatchesPartStageB(KeyValuePair<int, ICrossSectionPartInfo> entry)
			{
				return SingletonHolder0253.Invoke(Holder051.Evaluate(ref entry)) == InstanceHolder045.Invoke(StagePartTuple);
			}
		}

		private sealed class StageLcpLookup
		{
			public IConstructionStage TargetStage;

			internal bool MatchesStageKeyPairAlt(KeyValuePair<IConstructionStage, lcpType> pair)
			{
				return StageLcpKeyHolder.Evaluate(ref pair) == TargetStage;
			}
		}

		private sealed class LoadCaseCombiMatcher
		{
			public ILoadCase TargetLoadCase;

			internal bool MatchesLoadCaseCombi(SectionSource source)
			{
				// Same test as CoefficientMatcher, except the load case is stored directly rather
				// than read from a coefficient.
				return LoadCaseCaster.Invoke(InstanceHolder138.Invoke(source)) == TargetLoadCase;
			}
		}

		private sealed class CheckCombiMatcher
		{
			public SectionItem CombiTargetHolder;

			internal bool MatchesCheckCombi(CheckCombi combi)
			{
				// Reads CombiTargetHolder.Stage on each call, so the field must be non-null.
				return StaticHolder084.Invoke(combi) == CombiTargetHolder.Stage;
			}
		}

		private sealed class CombiDescriptionMatcher
		{
			public CheckCombi CheckCombiTarget;

			internal bool MatchesCombiDescription(CombiDescription description)
			{
				// Compares the description's combination id with the model item id of the item
				// SingletonHolder0293 returns for CheckCombiTarget.
				return CombiIdHolder.Invoke(description) == ModelItemIdHolder.Invoke(SingletonHolder0293.Invoke(CheckCombiTarget));
			}
		}

		private sealed class CombiIdFilter
		{
			public IEnumerable<int> ExcludedCombiIds;

			internal bool IsNotExcludedCombi(CombiDescription description)
			{
				// Contains enumerates ExcludedCombiIds on every call, so a lazy sequence is
				// re-evaluated for each description. An empty sequence excludes nothing, and a
				// null one throws ArgumentNullException.
				return !ExcludedCombiIds.Contains(CombiIdHolder.Invoke(description));
			}
		}

		private sealed class CombinationInputMatcher
		{
			public CheckCombi CombiTarget;

			internal bool MatchesCombinationInputPair(CheckCombi combi)
			{
				// The as cast yields null if the target's item is not a CombiDescription, and
				// reading CombinationInput from it then throws. The stage test runs only when the
				// combination test passes.
				return SingletonHolder0293.Invoke(combi) == (SingletonHolder0293.Invoke(CombiTarget) as CombiDescription).CombinationInput && StaticHolder084.Invoke(combi) == StaticHolder084.Invoke(CombiTarget);
			}
		}

		private sealed partial class CombinationTypeMatcher
		{
			public IConstructionStage TargetStage;
			public StageCombinationEntry CombinationTypeHolder;

			internal bool MatchesCombinationTypeHolder(StageCombinationEntry entry)
			{
				// Reads Stage directly and compares it by reference with TargetStage.
				return entry.Stage == TargetStage;
			}

			internal bool MatchesExtremeCombinationType(Tuple<ISectionExtremeBase, IList<Tuple<CombinationType, object>>> item)
			{
				// This overload and the indexed one below differ only in the tuple shape. Both
				// compare the tuple's extreme with the one taken from CombinationTypeHolder.
				return ExtremeTupleHolder.Invoke(item) == SingletonHolder024.Invoke(CombinationTypeHolder);
			}

			internal bool MatchesExtremeCombinationIndexed(Tuple<ISectionExtremeBase, IList<Tuple<CombinationType, int, IModelItem>>> item)
			{
				return IndexedExtremeTupleHolder.Invoke(item) == SingletonHolder024.Invoke(CombinationTypeHolder);
			}
		}
	}
}
