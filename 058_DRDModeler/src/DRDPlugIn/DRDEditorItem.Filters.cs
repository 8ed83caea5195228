/*
 * Holds small predicate objects for the editor. Each nested class captures one or more values in
 * public fields, and its instance methods test a single element against them. This lets a method
 * group such as filter.IsMaster be handed to LINQ calls like Any. A caller creates an instance,
 * assigns the fields, then passes the method. Every field a method reads must be set first,
 * because the methods read the fields on each call rather than copying them. Several filters
 * create an inner delegate on first use and cache it in a Func field, so an outer predicate can
 * run Any over a nested collection without a new delegate per element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.SceneDrw2D;
using AnalysisModel;
using DRDModeler.Data;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesign.Nonconformity.Issues;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Point = System.Windows.Point;
using Point3D = CI.Geometry3D.Point3D;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        /// <summary>
        /// Tests whether a calculation case is an active combination whose parameter, looked up
        /// through combiParam, reads "true" in the editor's command data. All three methods apply
        /// the same three-step rule.
        /// </summary>
        private sealed class ActiveCombinationFilter
        {
            public DRDEditorItem editor;
            public StringParam combiParam;

            /// <summary>
            /// The cheap checks run first: an inactive case, or one not created by the combination
            /// command, returns false before the editor is queried. As a result, GetCommandParam is
            /// only reached for active combinations. The lookup passes the case's CommandId, its Id
            /// wrapped in an IntParam, and combiParam. Only an exact, case-sensitive "true" counts,
            /// so "True" gives false.
            /// </summary>
            internal bool IsActiveCase(CalcCaseData c)
            {
                if (!c.IsActive)
                {
                    return false;
                }
                // CompareTo returning 0 means the two GUIDs are equal; a case created by any other
                // command is rejected here.
                if (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) != 0)
                {
                    return false;
                }
                return editor.GetCommandParam(c.CommandId, new IntParam
                    {
                        Value = c.Id
                    }, combiParam)
                           .Value == "true";
            }

            /// <summary>
            /// Applies exactly the same test as IsActiveCase.
            /// </summary>
            internal bool IsActiveCaseForList(CalcCaseData c)
            {
                if (!c.IsActive)
                {
                    return false;
                }
                if (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) != 0)
                {
                    return false;
                }
                return editor.GetCommandParam(c.CommandId, new IntParam
                    {
                        Value = c.Id
                    }, combiParam)
                           .Value == "true";
            }

            /// <summary>
            /// Applies exactly the same test as IsActiveCase.
            /// </summary>
            internal bool IsActiveCombination(CalcCaseData c)
            {
                if (!c.IsActive)
                {
                    return false;
                }
                if (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) != 0)
                {
                    return false;
                }
                return editor.GetCommandParam(c.CommandId, new IntParam
                    {
                        Value = c.Id
                    }, combiParam)
                           .Value == "true";
            }
        }

        /// <summary>
        /// Same active-combination test as ActiveCombinationFilter, offered under three method
        /// names. Both editor and combiParam must be assigned before any of them runs, since the
        /// last step reads editor.
        /// </summary>
        private sealed class ActiveCombinationFilterExt
        {
            public DRDEditorItem editor;
            public StringParam combiParam;

            internal bool IsActiveCombination(CalcCaseData c)
            {
                if (!c.IsActive)
                {
                    return false;
                }
                if (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) != 0)
                {
                    return false;
                }
                return editor.GetCommandParam(c.CommandId, new IntParam
                    {
                        Value = c.Id
                    }, combiParam)
                           .Value == "true";
            }

            internal bool IsActiveCombinationForList(CalcCaseData c)
            {
                if (!c.IsActive)
                {
                    return false;
                }
                if (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) != 0)
                {
                    return false;
                }
                return editor.GetCommandParam(c.CommandId, new IntParam
                    {
                        Value = c.Id
                    }, combiParam)
                           .Value == "true";
            }

            internal bool IsActiveCombinationForCheck(CalcCaseData c)
            {
                if (!c.IsActive)
                {
                    return false;
                }
                if (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) != 0)
                {
                    return false;
                }
                return editor.GetCommandParam(c.CommandId, new IntParam
                    {
                        Value = c.Id
                    }, combiParam)
                           .Value == "true";
            }
        }

        /// <summary>
        /// Maps a combination type onto a summary check type. ULS selects ULS check groups, and
        /// every other value of combiType, not only SLS, selects SLS check groups. For example,
        /// with combiType = ULS, a group whose GroupResult.CheckType is SLSCheck gives false.
        /// </summary>
        private sealed class CombinationTypeFilter
        {
            public CombinationType combiType;

            internal bool MatchesCombinationType(SummaryCheckGroupResData c)
            {
                if (combiType == CombinationType.ULS)
                {
                    return c.GroupResult.CheckType == SummaryCheckResData.SummaryCheckType.ULSCheck;
                }
                return c.GroupResult.CheckType == SummaryCheckResData.SummaryCheckType.SLSCheck;
            }
        }

        /// <summary>
        /// Finds summary check groups holding at least one calculated result of the chosen
        /// checkType.
        /// </summary>
        private sealed class CheckTypeFilter
        {
            public SummaryCheckResData.SummaryCheckType checkType;
            public Func<SummaryCheckResData, bool> calculatedCheckPredicate;

            /// <summary>
            /// The first call stores a delegate to IsCalculatedCheck in calculatedCheckPredicate,
            /// and later calls reuse it, so a filter applied to many groups allocates it once. If
            /// the field already holds another delegate, that one is used instead. A group with
            /// empty Results yields false.
            /// </summary>
            internal bool HasCalculatedCheck(SummaryCheckGroupResData sg)
            {
                return sg.Results.Any(
                    calculatedCheckPredicate ?? (calculatedCheckPredicate = IsCalculatedCheck));
            }

            /// <summary>
            /// Both conditions must hold: a calculated result of another check type returns false,
            /// and a result of the matching type that is not calculated also returns false.
            /// </summary>
            internal bool IsCalculatedCheck(SummaryCheckResData r)
            {
                if (r.CheckType == checkType)
                {
                    return r.IsCalculated;
                }
                return false;
            }
        }

        /// <summary>
        /// Matches items whose Id equals operationId.Value. The numbered GeomData and ReinforData
        /// methods all apply that same equality; only MatchesCombination adds a command-type
        /// condition.
        /// </summary>
        private sealed class OperationIdFilter
        {
            public IntParam operationId;

            internal bool MatchesGeomData1(GeomData g)
            {
                return g.Id == operationId.Value;
            }

            internal bool MatchesGeomData2(GeomData g)
            {
                return g.Id == operationId.Value;
            }

            internal bool MatchesGeomData3(GeomData g)
            {
                return g.Id == operationId.Value;
            }

            internal bool MatchesGeomData4(GeomData g)
            {
                return g.Id == operationId.Value;
            }

            internal bool MatchesGeomData5(GeomData g)
            {
                return g.Id == operationId.Value;
            }

            internal bool MatchesGeomData6(GeomData g)
            {
                return g.Id == operationId.Value;
            }

            internal bool MatchesGeomData7(GeomData g)
            {
                return g.Id == operationId.Value;
            }

            internal bool MatchesGeomData8(GeomData g)
            {
                return g.Id == operationId.Value;
            }

            internal bool MatchesGeomData9(GeomData g)
            {
                return g.Id == operationId.Value;
            }

            internal bool MatchesGeomData10(GeomData g)
            {
                return g.Id == operationId.Value;
            }

            /// <summary>
            /// Requires both the Id match and the combination command GUID, so a case with the same
            /// numeric Id created by another command is not taken as a combination. The Id is
            /// compared first.
            /// </summary>
            internal bool MatchesCombination(CalcCaseData c)
            {
                if (c.Id != operationId.Value)
                {
                    return false;
                }
                if (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) != 0)
                {
                    return false;
                }
                return true;
            }

            internal bool MatchesReinforData1(ReinforData g)
            {
                return g.Id == operationId.Value;
            }

            internal bool MatchesReinforData2(ReinforData g)
            {
                return g.Id == operationId.Value;
            }

            internal bool MatchesGeomData11(GeomData g)
            {
                return g.Id == operationId.Value;
            }

            internal bool MatchesGeomData12(GeomData g)
            {
                return g.Id == operationId.Value;
            }
        }

        private sealed class PredefinedCombinationFilter
        {
            public CombinationData cmdData;

            /// <summary>
            /// HasFlag is a bitwise test that is true when every bit of c is set in the stored
            /// value. With stored bits 0b0101, a c of 0b0100 matches while 0b0010 does not; a c of
            /// zero always matches.
            /// </summary>
            internal bool IsPredefinedFlagSet(PredefinedCheckCombination c)
            {
                return ((PredefinedCheckCombination) cmdData.PredefinedCheckCombination).HasFlag(c);
            }

            /// <summary>
            /// Unlike IsPredefinedFlagSet, this is an exact comparison of the underlying integers,
            /// so stored 0b0101 against a c.Combination of 0b0100 gives false. Both sides are cast
            /// to int, so only their numeric values are compared.
            /// </summary>
            internal bool IsSameCombination(OneDefinedTypeCheckCombination c)
            {
                return (int) c.Combination == (int) cmdData.PredefinedCheckCombination;
            }
        }

        /// <summary>
        /// Picks out the master component by GeomData Id. IsMasterEntry checks the stored value's
        /// Id, not the dictionary key, so it still matches an entry filed under a different key.
        /// </summary>
        private sealed class MasterComponentFilter
        {
            public int masterComponentId;

            internal bool IsMasterEntry(KeyValuePair<int, GeomData> g)
            {
                return g.Value.Id == masterComponentId;
            }

            internal bool IsMaster(GeomData g)
            {
                return g.Id == masterComponentId;
            }
        }

        /// <summary>
        /// Applies the same two tests as MasterComponentFilter.
        /// </summary>
        private sealed class MasterComponentFilter2
        {
            public int masterComponentId;

            internal bool IsMasterEntry(KeyValuePair<int, GeomData> g)
            {
                return g.Value.Id == masterComponentId;
            }

            internal bool IsMaster(GeomData g)
            {
                return g.Id == masterComponentId;
            }
        }

        /// <summary>
        /// Tests whether a segment ends on the lower or upper edge of poly2D's bounds.
        /// </summary>
        private sealed class PolylineBoundsFilter
        {
            public IPolyLine2D poly2D;

            /// <summary>
            /// Uses exact floating-point equality, so an end point slightly off the bound, for
            /// example 1e-12 above a bottom of 0, does not count. poly2D must be set, and its
            /// Bounds are read on every call.
            /// </summary>
            internal bool EndsAtBottom(ISegment2D c)
            {
                return c.EndPoint.Y == poly2D.Bounds.Bottom;
            }

            internal bool EndsAtTop(ISegment2D c)
            {
                return c.EndPoint.Y == poly2D.Bounds.Top;
            }
        }

        /// <summary>
        /// Applies the same exact end-point tests as PolylineBoundsFilter.
        /// </summary>
        private sealed class PolylineBoundsFilter2
        {
            public IPolyLine2D poly2D;

            internal bool EndsAtBottom(ISegment2D c)
            {
                return c.EndPoint.Y == poly2D.Bounds.Bottom;
            }

            internal bool EndsAtTop(ISegment2D c)
            {
                return c.EndPoint.Y == poly2D.Bounds.Top;
            }
        }

        /// <summary>
        /// All three methods test a GeomData Id against sourceItemId.Value and give identical
        /// answers.
        /// </summary>
        private sealed class SourceItemFilter
        {
            public IntParam sourceItemId;

            internal bool IsSourceItem(GeomData g)
            {
                return g.Id == sourceItemId.Value;
            }

            internal bool IsSourceItem2(GeomData g)
            {
                return g.Id == sourceItemId.Value;
            }

            internal bool IsSourceItem3(GeomData g)
            {
                return g.Id == sourceItemId.Value;
            }
        }

        private sealed class OtherItemFilter
        {
            public GeomData checkedItem;
            public Func<GeomData, bool> otherItemPredicate;

            /// <summary>
            /// True for every item except those sharing checkedItem's Id, so filtering a list with
            /// it drops the checked item and any other item carrying the same Id.
            /// </summary>
            internal bool IsOtherItem(GeomData i)
            {
                return i.Id != checkedItem.Id;
            }
        }

        /// <summary>
        /// Applies the same test as OtherItemFilter.
        /// </summary>
        private sealed class OtherItemFilter2
        {
            public GeomData checkedItem;
            public Func<GeomData, bool> otherItemPredicate;

            internal bool IsOtherItem(GeomData i)
            {
                return i.Id != checkedItem.Id;
            }
        }

        private sealed class MaterialKeyFilter
        {
            public KeyValuePair<int, MaterialData> mat;

            /// <summary>
            /// Compares each candidate's dictionary key with the Id stored inside mat's value, not
            /// with mat's own key; the two differ when an entry is filed under a key other than its
            /// Id.
            /// </summary>
            internal bool IsSameMaterial(KeyValuePair<int, MaterialData> i)
            {
                return i.Key == mat.Value.Id;
            }
        }

        private sealed class DRDMaterialKeyFilter
        {
            public KeyValuePair<int, DRDMaterialData> mat;

            /// <summary>
            /// Same key-against-stored-Id rule as MaterialKeyFilter, for DRD material entries.
            /// </summary>
            internal bool IsSameMaterial(KeyValuePair<int, DRDMaterialData> i)
            {
                return i.Key == mat.Value.Id;
            }
        }

        private sealed class CrossSectionKeyFilter
        {
            public KeyValuePair<int, CrossSectionData> css;

            /// <summary>
            /// Same key-against-stored-Id rule, for cross-section entries.
            /// </summary>
            internal bool IsSameCrossSection(KeyValuePair<int, CrossSectionData> i)
            {
                return i.Key == css.Value.Id;
            }
        }

        private sealed class NewMaterialIdFilter
        {
            public int newId;

            /// <summary>
            /// True only for the entry filed under newId, so Any over a dictionary with this
            /// predicate reports whether that key is already present.
            /// </summary>
            internal bool HasNewId(KeyValuePair<int, MaterialData> i)
            {
                return i.Key == newId;
            }
        }

        /// <summary>
        /// Same key test as NewMaterialIdFilter, for geometry and reinforcement dictionaries.
        /// </summary>
        private sealed class NewIdFilter
        {
            public int newID;

            internal bool IsNewGeom(KeyValuePair<int, GeomData> i)
            {
                return i.Key == newID;
            }

            internal bool IsNewReinfor(KeyValuePair<int, ReinforData> i)
            {
                return i.Key == newID;
            }
        }

        private sealed class CalcCaseIdFilter
        {
            public CalcCaseData calcCaseData;

            /// <summary>
            /// Matches by Id alone, without the command-type check that LoadCaseRecordFilter adds.
            /// </summary>
            internal bool IsSameCalcCase(CalcCaseData c)
            {
                return c.Id == calcCaseData.Id;
            }
        }

        private sealed class BearingPlateFilter
        {
            public int bearingPlateId;

            /// <summary>
            /// Matches geometry whose Id equals bearingPlateId.
            /// </summary>
            internal bool IsBearingPlate(GeomData g)
            {
                return g.Id == bearingPlateId;
            }
        }

        private sealed class LoadCaseRecordFilter
        {
            public WsDataRecord item;

            /// <summary>
            /// Both the record's Id and the load-case command GUID must match. The Id is checked
            /// first, so the GUID comparison runs only for the case with that Id.
            /// </summary>
            internal bool IsRecordLoadCase(CalcCaseData c)
            {
                if (c.Id != item.Id)
                {
                    return false;
                }
                if (c.CommandId.CompareTo(DRDesignCmdTypes.CreateLoadCaseCommandGuid) != 0)
                {
                    return false;
                }
                return true;
            }
        }

        private sealed class LoadCaseItemFilter
        {
            public CalcCaseData loadCase;
            public Predicate<CombinationItem> combinationItemPredicate;

            /// <summary>
            /// True for combination items that refer to loadCase through its Id.
            /// </summary>
            internal bool UsesLoadCase(CombinationItem c)
            {
                return c.CalcCaseId == loadCase.Id;
            }
        }

        private sealed class DRCalcCaseFilter
        {
            public int calcCaseId;

            /// <summary>
            /// Matches DR calculation cases by Id; DRCalcCaseFilter2 applies the same test.
            /// </summary>
            internal bool IsCalcCase(DRCalcCase c)
            {
                return c.Id == calcCaseId;
            }
        }

        private sealed class EquilibriumIssueFilter
        {
            public MemberInternalForce item;

            /// <summary>
            /// A match needs three things: the data object is a MemberInternalForce, its Id equals
            /// item's Id, and the nonconformity's Purpose equals the Type.GUID of either the error
            /// or the warning issue type. The type test is first in the &amp;&amp;, so other data
            /// objects are rejected before their Id is read.
            /// </summary>
            internal bool IsEquilibriumIssue(DRModel2DNonConformity c)
            {
                if (c.DataObject is MemberInternalForce && c.DataObject.Id == item.Id)
                {
                    // When Purpose is not the error GUID, the result is decided by the warning
                    // comparison; a Purpose equal to the error GUID returns true at once.
                    if (c.NonConformity.Purpose.CompareTo(typeof(IssueNoEquilibriumInternalForces).GUID) != 0)
                    {
                        return c.NonConformity.Purpose.CompareTo(typeof(IssueNoEquilibriumInternalForcesWarning).GUID) == 0;
                    }
                    return true;
                }
                return false;
            }
        }

        private sealed class DRCalcCaseFilter2
        {
            public int calcCaseId;

            internal bool IsCalcCase(DRCalcCase c)
            {
                return c.Id == calcCaseId;
            }
        }

        private sealed class FrameJointEquilibriumIssueFilter
        {
            public MemberInternalForce item;

            /// <summary>
            /// Has the same structure as EquilibriumIssueFilter but uses the frame-joint error and
            /// warning issue types, so a plain equilibrium issue on the same force does not match
            /// here.
            /// </summary>
            internal bool IsFrameJointEquilibriumIssue(DRModel2DNonConformity c)
            {
                if (c.DataObject is MemberInternalForce && c.DataObject.Id == item.Id)
                {
                    if (c.NonConformity.Purpose.CompareTo(typeof(IssueNoEquilibriumInternalForcesInFrameJoint).GUID) != 0)
                    {
                        return c.NonConformity.Purpose.CompareTo(typeof(IssueNoEquilibriumInternalForcesInFrameJointWarning).GUID) == 0;
                    }
                    return true;
                }
                return false;
            }
        }

        private sealed class AvailableOpeningFilter
        {
            public List<int> availableOpenings;

            /// <summary>
            /// An entry counts only if it was created by the opening command and its Id appears in
            /// availableOpenings. The GUID test runs first, so non-openings never scan the list,
            /// and an empty list gives false.
            /// </summary>
            internal bool IsAvailableOpening(KeyValuePair<int, GeomData> w)
            {
                // A fresh matcher per entry holds that entry so its IsOpeningId can serve as the
                // Any predicate. For example, availableOpenings [3, 7] and an opening entry with
                // Id 7 returns true.
                OpeningIdMatcher matcher = new OpeningIdMatcher();
                matcher.entry = w;
                if (matcher.entry.Value.CommandId.CompareTo(DRDesignCmdTypes.CreateOpeningCommandGuid) == 0)
                {
                    return availableOpenings.Any(matcher.IsOpeningId);
                }
                return false;
            }
        }

        private sealed class OpeningIdMatcher
        {
            public KeyValuePair<int, GeomData> entry;

            /// <summary>
            /// Compares a listed id with the Id of the held entry's value.
            /// </summary>
            internal bool IsOpeningId(int i)
            {
                return i == entry.Value.Id;
            }
        }

        private sealed class ActualReinforcementFilter
        {
            public DRDDrawingSetup dRDDrawingSetup;

            /// <summary>
            /// ActualReinforcementId is read from the drawing setup on every call, so a change to
            /// the setup between calls changes the result.
            /// </summary>
            internal bool IsActualReinforcement(IReinforcement2D r)
            {
                return r.OperationId == dRDDrawingSetup.ActualReinforcementId;
            }
        }

        private sealed class ReinforcementGroupFilter
        {
            public List<IReinforcement2D> actItems;
            public Func<Model2DBase, bool> memberPredicate;

            /// <summary>
            /// True for a group that has the first element of actItems among its members. The
            /// member test is created once and cached in memberPredicate.
            /// </summary>
            internal bool ContainsFirstItem(Model2DGroup g)
            {
                return g.Members.Any(
                    memberPredicate ?? (memberPredicate = IsFirstItem));
            }

            /// <summary>
            /// FirstOrDefault is evaluated on every call; for an empty actItems it yields null, and
            /// each member is compared with null.
            /// </summary>
            internal bool IsFirstItem(Model2DBase m)
            {
                return m.Equals(actItems.FirstOrDefault());
            }
        }

        private sealed class DesignCalcCaseFilter
        {
            public ReinforSetupData reinfSetupData;

            /// <summary>
            /// The case must be the setup's design case and also be active, so the right id with
            /// IsActive false gives false. IsActiveDesignCase2 applies the same test.
            /// </summary>
            internal bool IsActiveDesignCase(DRCalcCase it)
            {
                if (it.Id == reinfSetupData.DesignCalcCaseId)
                {
                    return it.IsActive;
                }
                return false;
            }

            internal bool IsActiveDesignCase2(DRCalcCase it)
            {
                if (it.Id == reinfSetupData.DesignCalcCaseId)
                {
                    return it.IsActive;
                }
                return false;
            }
        }

        /// <summary>
        /// Same test as ReinforcementGroupFilter, where actItems is one int-keyed grouping, so the
        /// reference is that grouping's first item.
        /// </summary>
        private sealed class ReinforcementGroupingFilter
        {
            public IGrouping<int, IReinforcement2D> actItems;
            public Func<Model2DBase, bool> memberPredicate;

            internal bool ContainsFirstItem(Model2DGroup g)
            {
                return g.Members.Any(
                    memberPredicate ?? (memberPredicate = IsFirstItem));
            }

            internal bool IsFirstItem(Model2DBase m)
            {
                return m.Equals(actItems.FirstOrDefault());
            }
        }

        private sealed class PointTransformer
        {
            public Matrix matrix;

            /// <summary>
            /// Applies the 2D matrix, offsets included, to X and Y and keeps Z. With a pure
            /// translation of OffsetX 10, point (1, 2, 5) becomes (11, 2, 5). Matrix is a struct,
            /// so the field holds its own copy.
            /// </summary>
            internal IPoint3D TransformPoint(IPoint3D n)
            {
                Point point = matrix.Transform(new Point(n.X, n.Y));
                return new Point3D(point.X, point.Y, n.Z);
            }
        }

        private sealed class FemElementFilter
        {
            public IFemElement2D fem;

            /// <summary>
            /// Matches results computed for the element with fem's ID.
            /// </summary>
            internal bool IsElementResult(ResultElement2D res)
            {
                return res.Element2D.ID == fem.ID;
            }
        }

        private sealed class FemNodeFilter
        {
            public int femIdNode;
            public Func<ResultElement2DNode, bool> nodePredicate;

            /// <summary>
            /// Matches node results by NodeId against femIdNode.
            /// </summary>
            internal bool IsNode(ResultElement2DNode n)
            {
                return n.NodeId == femIdNode;
            }
        }

        private sealed class RefPointSupportFilter
        {
            public int refPointOperationId;

            /// <summary>
            /// Matches supports whose OperationId equals refPointOperationId.
            /// </summary>
            internal bool IsRefPointSupport(Support2D s)
            {
                return s.OperationId == refPointOperationId;
            }
        }

        private sealed class ItemEqualityFilter
        {
            public Model2DBase item;

            /// <summary>
            /// Relies on Model2DBase's Equals, so the outcome is reference identity unless that
            /// type overrides Equals.
            /// </summary>
            internal bool IsItem(Model2DBase e)
            {
                return e.Equals(item);
            }
        }

        private sealed class ImpulseCaseFilter
        {
            public Model2DBase noncObject;
            public Func<LoadImpulse2D, bool> impulsePredicate;

            /// <summary>
            /// Equivalent cases are rejected without looking at their impulses. Any other case
            /// matches if one of its impulses has noncObject's OperationId. The inner predicate is
            /// created on first use and cached in impulsePredicate.
            /// </summary>
            internal bool HasImpulse(DRCalcCase c)
            {
                if (c.CalcCaseType != CalcCaseType.EQUIVALENT)
                {
                    return c.Impulses.Any(
                        impulsePredicate ?? (impulsePredicate = IsObjectImpulse));
                }
                return false;
            }

            internal bool IsObjectImpulse(LoadImpulse2D im)
            {
                return im.OperationId == noncObject.OperationId;
            }
        }

        /// <summary>
        /// Picks, from each kind of check result, the one currently selected in checkSetupData, and
        /// offers a helper that reaches a model provider through editor. checkSetupData is read
        /// live, so the selection can change between calls.
        /// </summary>
        private sealed class CheckSetupFilter
        {
            public CheckSetupData checkSetupData;
            public DRDEditorItem editor;

            internal bool IsActualSummaryGroup(SummaryCheckGroupResData s)
            {
                return s.ActualItemType == checkSetupData.ActualItemTableType;
            }

            internal bool IsActualUlsStrength(UlsStrengthCheckResData s)
            {
                return s.ActualItemType == checkSetupData.ActualItemTableType;
            }

            /// <summary>
            /// A reinforcement result matches only when its WsReinfDataUniqueId equals the selected
            /// reinforcement and its Id equals the selected type. The right reinforcement with
            /// another type gives false.
            /// </summary>
            internal bool IsActualReinforcementResult(UlsStrengthCheckReinforcementResData c)
            {
                if (c.WsReinfDataUniqueId == checkSetupData.ActualDetailResultReinforcement)
                {
                    return c.Id == checkSetupData.ActualDetailResultReinforcementType;
                }
                return false;
            }

            /// <summary>
            /// Same two-part rule, using the tendon selection fields.
            /// </summary>
            internal bool IsActualTendonResult(UlsStrengthCheckReinforcementResData c)
            {
                if (c.WsReinfDataUniqueId == checkSetupData.ActualDetailResultTendon)
                {
                    return c.Id == checkSetupData.ActualDetailResultTendonType;
                }
                return false;
            }

            /// <summary>
            /// Bond model, crack width, deflection, ratio and ULS concrete results are matched by
            /// Id against ActualItemTable. Summary groups, ULS strength and stress results are
            /// matched by ActualItemType against ActualItemTableType instead.
            /// </summary>
            internal bool IsActualBondModel(BondModelCheckResData s)
            {
                return s.Id == checkSetupData.ActualItemTable;
            }

            internal bool IsActualStress(StressCheckResData s)
            {
                return s.ActualItemType == checkSetupData.ActualItemTableType;
            }

            /// <summary>
            /// Concrete stress checks are matched by geometry id; IsActualConcreteStress2 gives the
            /// same answer.
            /// </summary>
            internal bool IsActualConcreteStress(ConcreteStressCheckResDataOneCheck c)
            {
                return c.WsGeomDataId == checkSetupData.ActualDetailResultConcrete;
            }

            internal bool IsActualConcreteStress2(ConcreteStressCheckResDataOneCheck c)
            {
                return c.WsGeomDataId == checkSetupData.ActualDetailResultConcrete;
            }

            /// <summary>
            /// Walls are matched by OperationId against the same ActualDetailResultConcrete value
            /// used for concrete results, so a result and its wall are found with one id.
            /// </summary>
            internal bool IsActualConcreteWall(Wall2D p)
            {
                return p.OperationId == checkSetupData.ActualDetailResultConcrete;
            }

            internal bool IsActualReinforcementStress(ReinforcementStressCheckResDataOneCheck c)
            {
                return c.WsReinfDataUniqueId == checkSetupData.ActualDetailResultReinforcement;
            }

            internal bool IsActualCrackWidth(CrackWidthCheckResData s)
            {
                return s.Id == checkSetupData.ActualItemTable;
            }

            /// <summary>
            /// Needs editor set. It asks the editor's CalcController for the provider of the
            /// editor's current ModelDR2D.
            /// </summary>
            internal DRDModelProvider GetModelProvider()
            {
                return editor.CalcController.GetModelProvider(editor.ModelProvider.ModelDR2D);
            }

            internal bool IsActualDeflection(DeflectionCheckResData s)
            {
                return s.Id == checkSetupData.ActualItemTable;
            }

            internal bool IsActualReinforcementRatio(ReinforcementRatioResData s)
            {
                return s.Id == checkSetupData.ActualItemTable;
            }

            internal bool IsActualUlsConcrete(UlsStrengthCheckConcreteResData s)
            {
                return s.Id == checkSetupData.ActualItemTable;
            }

            internal bool IsActualReinforcementRatio2(ReinforcementRatioResData s)
            {
                return s.Id == checkSetupData.ActualItemTable;
            }
        }

        /// <summary>
        /// Matches reinforcement, calculation cases and walls against the current crack-width and
        /// deflection results. Each method needs only its own field set.
        /// </summary>
        private sealed class CheckDetailFilter
        {
            public CrackWidthCheckResData actualCrackWidth;
            public DeflectionCheckResData actualCheckDeflection;

            internal bool IsCrackWidthReinforcement(IReinforcement2D r)
            {
                return r.UniqueId == actualCrackWidth.WsReinfDataUniqueId;
            }

            internal bool IsCrackWidthCalcCase(DRCalcCase c)
            {
                return c.Id == actualCrackWidth.CalcCaseId;
            }

            internal bool IsDeflectionWall(Wall2D p)
            {
                return p.OperationId == actualCheckDeflection.WsGeomDataId;
            }
        }

        private sealed class SameReinforcementFilter
        {
            public IReinforcement2D selReinfId;

            /// <summary>
            /// Both OperationId and exact runtime type must match, so a reinforcement of another
            /// concrete class with the same OperationId is not the same. GetType equality does not
            /// accept subclasses.
            /// </summary>
            internal bool IsSameReinforcement(IReinforcement2D r)
            {
                return r.OperationId == selReinfId.OperationId && r.GetType() == selReinfId.GetType();
            }
        }

        private sealed class ExtremeValueFilter
        {
            public string extremeValueActRes;

            /// <summary>
            /// Ordinal, case-sensitive string comparison. A null extremeValueActRes gives false,
            /// while a null c throws NullReferenceException because Equals is called on it.
            /// </summary>
            internal bool IsExtremeValue(string c)
            {
                return c.Equals(extremeValueActRes);
            }

            internal bool IsExtremeValue2(string c)
            {
                return c.Equals(extremeValueActRes);
            }
        }

        private sealed class ConcreteResultFilter
        {
            public CheckSetupData checkSetupData;

            /// <summary>
            /// WsGeomDataId must equal ActualDetailResultConcrete and Id must equal
            /// ActualDetailResultConcreteType; either mismatch gives false.
            /// </summary>
            internal bool IsActualConcreteResult(UlsStrengthCheckConcreteResData c)
            {
                if (c.WsGeomDataId == checkSetupData.ActualDetailResultConcrete)
                {
                    return c.Id == checkSetupData.ActualDetailResultConcreteType;
                }
                return false;
            }
        }

        private sealed class WallOperationFilter
        {
            public int operationId;

            /// <summary>
            /// Matches walls by OperationId.
            /// </summary>
            internal bool IsWall(Wall2D p)
            {
                return p.OperationId == operationId;
            }
        }

        private sealed class MemberPartFilter
        {
            public int wsGeomDataId;

            /// <summary>
            /// Matches member parts whose OperationId equals wsGeomDataId.
            /// </summary>
            internal bool IsMemberPart(MemberPart2D p)
            {
                return p.OperationId == wsGeomDataId;
            }
        }

        /// <summary>
        /// IsActualSummaryGroup mirrors CheckSetupFilter's test. IsCheckType and IsCheckType2 both
        /// compare CheckType with summaryCheckType.
        /// </summary>
        private sealed class SummaryCheckFilter
        {
            public CheckSetupData checkSetupData;
            public SummaryCheckResData.SummaryCheckType summaryCheckType;

            internal bool IsActualSummaryGroup(SummaryCheckGroupResData s)
            {
                return s.ActualItemType == checkSetupData.ActualItemTableType;
            }

            internal bool IsCheckType(SummaryCheckResData c)
            {
                return c.CheckType == summaryCheckType;
            }

            internal bool IsCheckType2(SummaryCheckResData c)
            {
                return c.CheckType == summaryCheckType;
            }
        }

        private sealed class ConcreteOperationFilter
        {
            public int concrOperationId;
            public Func<MemberPart2D, bool> memberPartPredicate;

            internal bool IsConcreteWall(Wall2D p)
            {
                return p.OperationId == concrOperationId;
            }

            /// <summary>
            /// Each pair holds a scene and its member parts. The scene matches if any part carries
            /// concrOperationId, and a scene with no parts gives false. The part test is cached in
            /// memberPartPredicate after first use.
            /// </summary>
            internal bool SceneHasConcrete(KeyValuePair<Scene2D, IList<MemberPart2D>> r)
            {
                return r.Value.Any(
                    memberPartPredicate ?? (memberPartPredicate = IsConcreteMemberPart));
            }

            internal bool IsConcreteMemberPart(MemberPart2D p)
            {
                return p.OperationId == concrOperationId;
            }
        }

        private sealed class ReinforcementUniqueIdFilter
        {
            public int reinfUniqueId;
            public List<IReinforcement2D> selReinf;
            public Func<IReinforcement2D, bool> reinforcementPredicate;

            internal bool IsReinforcement(IReinforcement2D r)
            {
                return r.UniqueId == reinfUniqueId;
            }

            internal bool SceneHasReinforcement(KeyValuePair<Scene2D, ReinforcementScene> r)
            {
                // A scene matches if its Reinforcement collection has an item with reinfUniqueId.
                // The item test is cached in reinforcementPredicate after first use.
                return r.Value.Reinforcement.Any(
                    reinforcementPredicate ?? (reinforcementPredicate = IsSceneReinforcement));
            }

            internal bool IsSceneReinforcement(IReinforcement2D p)
            {
                return p.UniqueId == reinfUniqueId;
            }

            /// <summary>
            /// Compares the entry's stored Id with the OperationId of selReinf's first item,
            /// fetched on each call. selReinf must hold at least one item, since FirstOrDefault on
            /// an empty list yields null and reading OperationId from it throws.
            /// </summary>
            internal bool IsSelectedGeom(KeyValuePair<int, GeomData> r)
            {
                return r.Value.Id == selReinf.FirstOrDefault()
                                             .OperationId;
            }

            /// <summary>
            /// Same rule as IsSelectedGeom, for reinforcement data entries.
            /// </summary>
            internal bool IsSelectedReinfor(KeyValuePair<int, ReinforData> r)
            {
                return r.Value.Id == selReinf.FirstOrDefault()
                                             .OperationId;
            }
        }

        private sealed partial class FirstSelectedReinforcementFilter
        {
            public IReinforcement2D firstSelReinf;
            public Func<IReinforcement2D, bool> reinforcementPredicate;
            public Func<KeyValuePair<Scene2D, ReinforcementScene>, bool> scenePredicate;

            /// <summary>
            /// Same operation-id-and-exact-type rule as SameReinforcementFilter, with firstSelReinf
            /// as the reference.
            /// </summary>
            internal bool IsSameAsFirst(IReinforcement2D p)
            {
                return p.OperationId == firstSelReinf.OperationId && p.GetType() == firstSelReinf.GetType();
            }
        }
    }
}
