/*
 * Wraps delegates held in Singletons as small named predicates, selectors and converters over
 * calculation cases, material diagrams, walls, supports, tendons, node forces, points and
 * member-to-segment map entries. Most methods pass their argument to one or two of those delegates
 * and return the result as it is, compare it with a fixed value, test its runtime type, or replace
 * it with zero. Many methods share a body with others under different names, so each such group
 * gives the same result for the same input. The methods read only their argument and what they
 * call; none stores anything between calls.
 */
using AModel = AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		private sealed partial class DelegateCache
		{
			/// <summary>
			/// True only when the severity reached through StaticHolder060 and then SeverityHolder
			/// equals NonConformitySeverity.Warning; every other severity gives false.
			/// </summary>
			internal bool HasSevereNonConformity(DRModel2DNonConformity nonConformity)
			{
				return Singletons.SeverityHolder.Invoke(Singletons.StaticHolder060.Invoke(nonConformity)) == NonConformitySeverity.Warning;
			}

			/// <summary>
			/// GetCaseIndex, GetCaseOrder, GetCaseRank, GetCaseWeight and GetCaseNumber all forward
			/// to SingletonHolder0283, so they return the same integer for the same case.
			/// </summary>
			internal int GetCaseIndex(DRCalcCase calcCase)
			{
				return Singletons.SingletonHolder0283.Invoke(calcCase);
			}

			/// <summary>
			/// IsCaseValid, IsCaseActive and IsCaseEnabled all return Holder1043 unchanged and
			/// therefore always agree.
			/// </summary>
			internal bool IsCaseValid(DRCalcCase calcCase)
			{
				return Singletons.Holder1043.Invoke(calcCase);
			}

			internal int GetCaseOrder(DRCalcCase calcCase)
			{
				return Singletons.SingletonHolder0283.Invoke(calcCase);
			}

			internal bool IsCaseActive(DRCalcCase calcCase)
			{
				return Singletons.Holder1043.Invoke(calcCase);
			}

			internal int GetCaseRank(DRCalcCase calcCase)
			{
				return Singletons.SingletonHolder0283.Invoke(calcCase);
			}

			internal bool IsCaseEnabled(DRCalcCase calcCase)
			{
				return Singletons.Holder1043.Invoke(calcCase);
			}

			internal int GetCaseWeight(DRCalcCase calcCase)
			{
				return Singletons.SingletonHolder0283.Invoke(calcCase);
			}

			/// <summary>
			/// True when SingletonHolder0664 yields CombinationType.Concrete;
			/// IsFirstCombinationDiagram applies the same test.
			/// </summary>
			internal bool IsFirstCombination(MaterialDiagram diagram)
			{
				return Singletons.SingletonHolder0664.Invoke(diagram) == CombinationType.Concrete;
			}

			/// <summary>
			/// IsWallValid and IsWallSupported both return SingletonHolder36 for the wall.
			/// </summary>
			internal bool IsWallValid(Wall2D wall)
			{
				return Singletons.SingletonHolder36.Invoke(wall);
			}

			/// <summary>
			/// Any support that is not a DistributedPointSupport2D, null included, gives false, and
			/// so does one that SingletonHolder1367 rejects.
			/// </summary>
			internal bool HasDistributedPointSupport(Support2D support)
			{
				DistributedPointSupport2D n = support as DistributedPointSupport2D;
				if (n != null)
				{
					if (Singletons.SingletonHolder1367.Invoke(n))
					{
						// Runs only after the SingletonHolder1367 test passes; PivotTableMarker
						// must then yield a non-null result.
						return Singletons.PivotTableMarker.Invoke(n) != null;
					}
					return false;
				}
				return false;
			}

			/// <summary>
			/// A member part that is not a PartiallyLoadedArea2D, null included, gives false;
			/// otherwise the result is whether InstanceHolder0099 returns non-null.
			/// </summary>
			internal bool IsPartiallyLoadedArea(MemberPart memberPart)
			{
				PartiallyLoadedArea2D n = memberPart as PartiallyLoadedArea2D;
				if (n != null)
				{
					return Singletons.InstanceHolder0099.Invoke(n) != null;
				}
				return false;
			}

			internal bool HasPostTendonAnchor(Tendon2D tendon)
			{
				PostTendon2D n = tendon as PostTendon2D;
				if (n != null)
				{
					// RavenMarker is applied to the LakeProvider result first; only when that is
					// null is the SingletonHolder0376 result checked the same way, so either
					// non-null marker gives true.
					if (Singletons.RavenMarker.Invoke(Singletons.LakeProvider.Invoke(n)) == null)
					{
						return Singletons.RavenMarker.Invoke(Singletons.SingletonHolder0376.Invoke(n)) != null;
					}
					return true;
				}
				return false;
			}

			internal bool IsFirstCombinationDiagram(MaterialDiagram diagram)
			{
				return Singletons.SingletonHolder0664.Invoke(diagram) == CombinationType.Concrete;
			}

			/// <summary>
			/// True for MaterialDiagramReinfSteelULS, MaterialDiagramConcreteULS and
			/// MaterialDiagramSteel instances, subclasses included; null and any other diagram type
			/// give false. IsUlsOrSteelDiagram runs the same three tests nested.
			/// </summary>
			internal bool IsUlsMaterialDiagram(MaterialDiagram diagram)
			{
				if (!(diagram is MaterialDiagramReinfSteelULS) && !(diagram is MaterialDiagramConcreteULS))
				{
					return diagram is MaterialDiagramSteel;
				}
				return true;
			}

			internal bool IsUlsOrSteelDiagram(MaterialDiagram diagram)
			{
				if (!(diagram is MaterialDiagramReinfSteelULS))
				{
					if (!(diagram is MaterialDiagramConcreteULS))
					{
						return diagram is MaterialDiagramSteel;
					}
					return true;
				}
				return true;
			}

			/// <summary>
			/// True when SingletonHolder0664 yields CombinationType.Reinfsteel;
			/// IsSecondCombinationDiagram repeats this test.
			/// </summary>
			internal bool IsSecondCombination(MaterialDiagram diagram)
			{
				return Singletons.SingletonHolder0664.Invoke(diagram) == CombinationType.Reinfsteel;
			}

			internal bool IsWallSupported(Wall2D wall)
			{
				return Singletons.SingletonHolder36.Invoke(wall);
			}

			internal bool IsSecondCombinationDiagram(MaterialDiagram diagram)
			{
				return Singletons.SingletonHolder0664.Invoke(diagram) == CombinationType.Reinfsteel;
			}

			/// <summary>
			/// The cast uses as, so a point that does not implement CI.DataModel.IModelItem reaches
			/// InstanceHolder0063 as null; GetModelItemNumber, GetModelItemOrdinal and
			/// GetModelItemIdentifier make the same call.
			/// </summary>
			internal int GetModelItemIndex(IPoint3D point)
			{
				return Singletons.InstanceHolder0063.Invoke(point as CI.DataModel.IModelItem);
			}

			internal IPoint3D AsPoint3D(IPoint3D point)
			{
				return point;
			}

			/// <summary>
			/// A point that is not an AModel.Node is passed to InstanceHolder1016 as null;
			/// GetNodeOrdinal, GetNodeNumber, GetNodeSerial and GetNodeIdentifier make the same
			/// call.
			/// </summary>
			internal int GetNodeIndex(IPoint3D point)
			{
				return Singletons.InstanceHolder1016.Invoke(point as AModel.Node);
			}

			/// <summary>
			/// The entry goes by reference to Marker027 and the returned member part is
			/// type-tested, so a null result gives false; IsWallMemberEntry, IsWallEntry2,
			/// IsWallKeyValue and IsWallPair use the same test.
			/// </summary>
			internal bool IsWallMember2(KeyValuePair<MemberPart2D, IList<ISegment2D>> entry)
			{
				return Singletons.Marker027.Call(ref entry) is Wall2D;
			}

			internal bool IsWallMemberEntry(KeyValuePair<MemberPart2D, IList<ISegment2D>> entry)
			{
				return Singletons.Marker027.Call(ref entry) is Wall2D;
			}

			/// <summary>
			/// GetMemberKey, GetMemberPartKey and GetMemberPartValue return the same Marker027
			/// result.
			/// </summary>
			internal MemberPart2D GetMemberPart2(KeyValuePair<MemberPart2D, IList<ISegment2D>> entry)
			{
				return Singletons.Marker027.Call(ref entry);
			}

			internal int GetNodeOrdinal(IPoint3D point)
			{
				return Singletons.InstanceHolder1016.Invoke(point as AModel.Node);
			}

			internal IRegion2D GetWallRegion(Wall2D wall)
			{
				return Singletons.WallGeometryGetter.Invoke(wall);
			}

			/// <summary>
			/// GetSegmentList returns the same Holder088 result for the entry.
			/// </summary>
			internal IEnumerable<ISegment2D> GetMemberSegments(KeyValuePair<MemberPart2D, IList<ISegment2D>> entry)
			{
				return Singletons.Holder088.Call(ref entry);
			}

			/// <summary>
			/// When PendingSignal, tested with a tolerance of 1E-05, returns false, the method
			/// returns 0.0 without reading SingletonHolder088. GetNodeForceValue and GetNodeLoad
			/// have the same body.
			/// </summary>
			internal double GetNodeForce(AModel.ForceInNode force)
			{
				if (!Singletons.PendingSignal.Invoke(force, 1E-05))
				{
					return 0.0;
				}
				return Singletons.SingletonHolder088.Invoke(force);
			}

			/// <summary>
			/// Point is a value type, so a copy of the argument comes back; ToPointValue does the
			/// same.
			/// </summary>
			internal Point AsWindowPoint(Point point)
			{
				return point;
			}

			/// <summary>
			/// Builds a 3D point from the two planar coordinates of the argument, with 0.0 as the
			/// third value; ToPoint3DConverted is identical.
			/// </summary>
			internal Point3D ToPoint3D2(Point point)
			{
				return Singletons.InstanceHolder0829.Call(Singletons.SingletonHolder0056.XOf(ref point), Singletons.InstanceHolder1374.YOf(ref point), 0.0);
			}

			/// <summary>
			/// Returns 0.0 both when PendingSignal fails and when the value is zero or negative; in
			/// the positive case SingletonHolder088 is read twice. For example, -3.5 gives 0.0 and
			/// 2.0 gives 2.0. GetPositiveNodeLoad has the same body.
			/// </summary>
			internal double GetPositiveNodeForce(AModel.ForceInNode force)
			{
				if (!Singletons.PendingSignal.Invoke(force, 1E-05) || !(Singletons.SingletonHolder088.Invoke(force) > 0.0))
				{
					return 0.0;
				}
				return Singletons.SingletonHolder088.Invoke(force);
			}

			internal int GetNodeNumber(IPoint3D point)
			{
				return Singletons.InstanceHolder1016.Invoke(point as AModel.Node);
			}

			/// <summary>
			/// HasNoNodeForce and IsNodeForceAbsent negate the same PendingSignal test, so they are
			/// true exactly when GetNodeForce returns 0.0 without reading the force.
			/// </summary>
			internal bool HasNoNodeForce(AModel.ForceInNode force)
			{
				return !Singletons.PendingSignal.Invoke(force, 1E-05);
			}

			internal double GetNodeForceValue(AModel.ForceInNode force)
			{
				if (!Singletons.PendingSignal.Invoke(force, 1E-05))
				{
					return 0.0;
				}
				return Singletons.SingletonHolder088.Invoke(force);
			}

			internal bool IsNodeForceAbsent(AModel.ForceInNode force)
			{
				return !Singletons.PendingSignal.Invoke(force, 1E-05);
			}

			internal double GetNodeLoad(AModel.ForceInNode force)
			{
				if (!Singletons.PendingSignal.Invoke(force, 1E-05))
				{
					return 0.0;
				}
				return Singletons.SingletonHolder088.Invoke(force);
			}

			internal int GetNodeSerial(IPoint3D point)
			{
				return Singletons.InstanceHolder1016.Invoke(point as AModel.Node);
			}

			internal Point ToPointValue(Point point)
			{
				return point;
			}

			internal Point3D ToPoint3DConverted(Point point)
			{
				return Singletons.InstanceHolder0829.Call(Singletons.SingletonHolder0056.XOf(ref point), Singletons.InstanceHolder1374.YOf(ref point), 0.0);
			}

			internal double GetPositiveNodeLoad(AModel.ForceInNode force)
			{
				if (!Singletons.PendingSignal.Invoke(force, 1E-05) || !(Singletons.SingletonHolder088.Invoke(force) > 0.0))
				{
					return 0.0;
				}
				return Singletons.SingletonHolder088.Invoke(force);
			}

			internal int GetNodeIdentifier(IPoint3D point)
			{
				return Singletons.InstanceHolder1016.Invoke(point as AModel.Node);
			}

			internal int GetCaseNumber(DRCalcCase calcCase)
			{
				return Singletons.SingletonHolder0283.Invoke(calcCase);
			}

			internal int GetVertexIndex(TriangleNet.Geometry.Vertex vertex)
			{
				return Singletons.InstanceHolder77.Invoke(vertex);
			}

			/// <summary>
			/// Like ToPoint3D2, but the two coordinates come from the vertex through Holder0472 and
			/// ProtectedHolder035, with 0.0 as the third value.
			/// </summary>
			internal Point3D GetVertexPoint3D(TriangleNet.Geometry.Vertex vertex)
			{
				return Singletons.InstanceHolder0829.Call(Singletons.Holder0472.Invoke(vertex), Singletons.ProtectedHolder035.Invoke(vertex), 0.0);
			}

			internal int GetModelItemNumber(IPoint3D point)
			{
				return Singletons.InstanceHolder0063.Invoke(point as CI.DataModel.IModelItem);
			}

			internal int GetModelItemOrdinal(IPoint3D point)
			{
				return Singletons.InstanceHolder0063.Invoke(point as CI.DataModel.IModelItem);
			}

			/// <summary>
			/// Both checks use the same SingletonHolder0992 value with a tolerance of 1E-06, one
			/// against 0.0 and one against 1.0. The second check runs only when the first passes,
			/// and both must hold for true.
			/// </summary>
			internal bool IsIntersectionValid(IntersectionData intersection)
			{
				if (Singletons.InstanceHolder0686.Call(Singletons.SingletonHolder0992.Invoke(intersection), 0.0, 1E-06))
				{
					return Singletons.DefaultHolder04.Call(Singletons.SingletonHolder0992.Invoke(intersection), 1.0, 1E-06);
				}
				return false;
			}

			internal IReinforcement2D GetReinforcement2(Tuple<AModel.Node, Vector, IReinforcement2D> item)
			{
				return Singletons.Holder0322.Invoke(item);
			}

			internal int GetWallIndex(Wall2D member)
			{
				return Singletons.SingletonHolder0336.Invoke(member);
			}

			internal bool HasFrameJointAttribute(Model2DGroup group)
			{
				return ((Model2DBase)group).HasAttribute<FrameJointAttribute>();
			}

			/// <summary>
			/// IdentityDouble and IdentityDoubleValue return the input unchanged, NaN and
			/// infinities included.
			/// </summary>
			internal double IdentityDouble(double value)
			{
				return value;
			}

			internal double IdentityDoubleValue(double value)
			{
				return value;
			}

			internal double GetWallThickness(Wall2D wall)
			{
				return Singletons.Holder1402.Invoke(wall);
			}

			internal double GetReinforcementArea(Reinforcement2D reinforcement)
			{
				return Singletons.InstanceHolder10912.Invoke(reinforcement);
			}

			internal int GetModelItemIdentifier(IPoint3D point)
			{
				return Singletons.InstanceHolder0063.Invoke(point as CI.DataModel.IModelItem);
			}

			internal bool IsWallEntry2(KeyValuePair<MemberPart2D, IList<ISegment2D>> entry)
			{
				return Singletons.Marker027.Call(ref entry) is Wall2D;
			}

			internal MemberPart2D GetMemberKey(KeyValuePair<MemberPart2D, IList<ISegment2D>> entry)
			{
				return Singletons.Marker027.Call(ref entry);
			}

			internal IEnumerable<ISegment2D> GetSegmentList(KeyValuePair<MemberPart2D, IList<ISegment2D>> entry)
			{
				return Singletons.Holder088.Call(ref entry);
			}

			internal bool IsWallKeyValue(KeyValuePair<MemberPart2D, IList<ISegment2D>> entry)
			{
				return Singletons.Marker027.Call(ref entry) is Wall2D;
			}

			internal MemberPart2D GetMemberPartKey(KeyValuePair<MemberPart2D, IList<ISegment2D>> entry)
			{
				return Singletons.Marker027.Call(ref entry);
			}

			internal bool IsWallPair(KeyValuePair<MemberPart2D, IList<ISegment2D>> entry)
			{
				return Singletons.Marker027.Call(ref entry) is Wall2D;
			}

			internal MemberPart2D GetMemberPartValue(KeyValuePair<MemberPart2D, IList<ISegment2D>> entry)
			{
				return Singletons.Marker027.Call(ref entry);
			}

			/// <summary>
			/// True only when Marker027 yields a BearingPlate2D; IsBearingPlateEntry repeats the
			/// test.
			/// </summary>
			internal bool IsBearingPlateMember(KeyValuePair<MemberPart2D, IList<ISegment2D>> entry)
			{
				return Singletons.Marker027.Call(ref entry) is BearingPlate2D;
			}

			internal bool IsBearingPlateEntry(KeyValuePair<MemberPart2D, IList<ISegment2D>> entry)
			{
				return Singletons.Marker027.Call(ref entry) is BearingPlate2D;
			}
		}
	}
}
