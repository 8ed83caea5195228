/*
 * Queries and adjusts prestressing tendon data in a structural model, treating bonded and
 * pretensioned tendons as one ITendon set by searching both model containers in turn. Tendons are
 * matched to groups and to members through caller-supplied dictionaries keyed by tendon name.
 * Point loads of a prestress load case are tied to member geometry by reference:
 * GetImpulsesOnMember picks and orders the loads on one member, and UpdateLoadImpulses uses that
 * list to add loads at each member's start and end. Comparers order loads and points by X.
 */
using GALVENO;
using CI.Common;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Material;
using CI.ProjectData;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using CI.StructuralElements;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace StructuralModelTools
{
	public static partial class StructuralModelOperations
	{
		/// <summary>
		/// Returns bonded tendons first, then pretensioned ones, and skips any tendon whose name is
		/// absent from mapTendonGroups. Bonded names are matched with a culture-invariant
		/// comparison, pretensioned names with ordinal equality.
		/// </summary>
		public static IList<ITendon> GetTendonsInGroup(IStructuralModel structuralModel, IDictionary<string, string> mapTendonGroups, string szGroupName)
		{
			IContainer<IBondedTendon> container = structuralModel.GetContainer<IBondedTendon>();
			IList<ITendon> list = new List<ITendon>();
			foreach (IBondedTendon item in container)
			{
				ITendon tendon = item;
				string szGroupName2 = string.Empty;
				if (mapTendonGroups.TryGetValue(tendon.Name, out szGroupName2) && string.Compare(szGroupName2, szGroupName, StringComparison.InvariantCulture) == 0)
				{
					list.Add(tendon);
				}
			}
			foreach (IPretensionedTendon item2 in structuralModel.GetContainer<IPretensionedTendon>())
			{
				ITendon tendon2 = item2;
				string szGroupName3 = string.Empty;
				if (mapTendonGroups.TryGetValue(tendon2.Name, out szGroupName3) && szGroupName3 == szGroupName)
				{
					list.Add(tendon2);
				}
			}
			return list;
		}

		/// <summary>
		/// Sums the geometry lengths of the listed members in order and stops at the first member
		/// whose Uid is not in the model, so members after it add nothing. An empty list gives 0.
		/// </summary>
		public static double GetTendonLimits(IStructuralModel structuralModel, IList<IMember1D> membersAlocation)
		{
			double length = 0.0;
			IContainer<IMember1D> container = structuralModel.GetContainer<IMember1D>();
			foreach (IMember1D item in membersAlocation)
			{
				IMember1D member1D = item;
				IMember1D connObj = null;
				if (!container.TryGetItem(member1D.Uid, out connObj))
				{
					break;
				}
				length += GetMemberGeometryLenght(member1D.Barcode);
			}
			return length;
		}

		/// <summary>
		/// Bonded tendons are searched before pretensioned ones, so if both containers hold the uid
		/// the bonded name is returned. An empty string means neither container holds it.
		/// </summary>
		public static string GetTendonName(IStructuralModel structuralModel, int uid)
		{
			IContainer<IBondedTendon> container = structuralModel.GetContainer<IBondedTendon>();
			IBondedTendon connObj = null;
			if (container.TryGetItem(uid, out connObj))
			{
				return connObj.Name;
			}
			IContainer<IPretensionedTendon> container2 = structuralModel.GetContainer<IPretensionedTendon>();
			IPretensionedTendon connObj2 = null;
			if (container2.TryGetItem(uid, out connObj2))
			{
				return connObj2.Name;
			}
			return string.Empty;
		}

		/// <summary>
		/// A tendon is added once for every entry in its allocation list whose Uid equals
		/// structMem.Uid, so a member listed twice adds the tendon twice.
		/// </summary>
		public static IList<ITendon> GetTendonsInAllocation(IStructuralModel structuralModel, IDictionary<string, IList<IMember1D>> tendonAllocation, IMember1D structMem)
		{
			IContainer<IBondedTendon> container = structuralModel.GetContainer<IBondedTendon>();
			IList<ITendon> list = new List<ITendon>();
			foreach (IBondedTendon item in container)
			{
				ITendon tendon = item;
				string name = tendon.Name;
				IList<IMember1D> membersAlocation = null;
				if (tendonAllocation.TryGetValue(name, out membersAlocation))
				{
					foreach (IMember1D item2 in membersAlocation)
					{
						IMember1D member1D = item2;
						if (structMem.Uid == member1D.Uid)
						{
							list.Add(tendon);
						}
					}
				}
			}
			foreach (IPretensionedTendon item3 in structuralModel.GetContainer<IPretensionedTendon>())
			{
				ITendon tendon2 = item3;
				string name2 = tendon2.Name;
				IList<IMember1D> membersAlocation2 = null;
				if (tendonAllocation.TryGetValue(name2, out membersAlocation2))
				{
					foreach (IMember1D item4 in membersAlocation2)
					{
						IMember1D member1D2 = item4;
						if (structMem.Uid == member1D2.Uid)
						{
							list.Add(tendon2);
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Changes the X of each point in place and then appends it to allPoints. With len 5, a
		/// point at X 2 becomes 7, and the caller's points list sees the shifted value too.
		/// </summary>
		private static void AdaptAlocationPositions(IList<IPoint3D> allPoints, IList<IPoint3D> points, double len)
		{
			foreach (IPoint3D point in points)
			{
				point.X = point.X + len;
				allPoints.Add(point);
			}
		}

		/// <summary>
		/// Orders loads by the X coordinate of their points through NumberMethods.Compare.
		/// </summary>
		public static int CompareImpulsPositions(ILoadInPoint ip0, ILoadInPoint ip1)
		{
			double val = ip0.Point.X;
			return NumberMethods.Compare(ref val, ip1.Point.X);
		}

		/// <summary>
		/// Gives the same X ordering as CompareImpulsPositions, applied to bare points.
		/// </summary>
		public static int CompareTendonPositions(IPoint3D imp0, IPoint3D imp1)
		{
			double val = imp0.X;
			return NumberMethods.Compare(ref val, imp1.X);
		}

		/// <summary>
		/// Ensures each member carries loads at normalized positions 0 and 1. New loads get only a
		/// Local_z direction and a point, with no values set.
		/// </summary>
		public static void UpdateLoadImpulses(IList<IMember1D> members, IList<ILoadInPoint> prestresLcLoadsInPoint, int dataGroup)
		{
			double startPosition = 0.0;
			double endPosition = 1.0;
			foreach (IMember1D member in members)
			{
				IList<ILoadInPoint> impulsesOnMember = GetImpulsesOnMember(member.Barcode, prestresLcLoadsInPoint);
				// A member with no loads gets both end loads appended.
				if (impulsesOnMember.Count == 0)
				{
					ILoadInPoint loadInPoint = new LoadInPoint();
					loadInPoint.Direction = LoadDirection.Local_z;
					loadInPoint.Point = new PointOnLine(member.Barcode, startPosition);
					prestresLcLoadsInPoint.Add(loadInPoint);
					loadInPoint = new LoadInPoint();
					loadInPoint.Direction = LoadDirection.Local_z;
					loadInPoint.Point = new PointOnLine(member.Barcode, endPosition);
					prestresLcLoadsInPoint.Add(loadInPoint);
				}
				else
				{
					// Depends on the sorted order from GetImpulsesOnMember, so the first entry is
					// the one checked against the start. With the 1E-06 tolerance, a load at
					// 0.0000005 counts as already at the start.
					IPointOnLine pointOnLine = (impulsesOnMember[0].Point as IPointOnLine);
					if (!NumberMethods.Compare(startPosition, pointOnLine.NormalizedPosition, 1E-06))
					{
						ILoadInPoint loadInPoint = new LoadInPoint();
						loadInPoint.Direction = LoadDirection.Local_z;
						loadInPoint.Point = new PointOnLine(member.Barcode, startPosition);
						// The start load goes to index 0 of the whole list, not next to this
						// member's loads.
						prestresLcLoadsInPoint.Insert(0, loadInPoint);
					}
					// For example, loads at 0.2 and 1.0 get only a start load, because the last
					// one already sits at the end.
					pointOnLine = (impulsesOnMember[impulsesOnMember.Count - 1].Point as IPointOnLine);
					if (!NumberMethods.Compare(endPosition, pointOnLine.NormalizedPosition, 1E-06))
					{
						ILoadInPoint loadInPoint = new LoadInPoint();
						loadInPoint.Direction = LoadDirection.Local_z;
						loadInPoint.Point = new PointOnLine(member.Barcode, endPosition);
						prestresLcLoadsInPoint.Add(loadInPoint);
					}
				}
			}
		}

		/// <summary>
		/// Calls are dropped unless DEBUG is defined. The method totals the load, drag and moment
		/// values over the list.
		/// </summary>
		[Conditional("DEBUG")]
		public static void RovnovahaZatizeni(IList<ILoadInPoint> lip)
		{
			double loadSum = 0.0;
			double dragSum = 0.0;
			double momentSum = 0.0;
			foreach (ILoadInPoint item in lip)
			{
				ILoadInPoint loadInPoint = item;
				loadSum += loadInPoint.LoadValue;
				dragSum += loadInPoint.DragValue;
				momentSum += loadInPoint.MomentValue;
			}
		}

		/// <summary>
		/// Returns a new list and leaves prestresLcLoadsInPoint unchanged. Only loads whose point
		/// has PointOnLine as its base type are considered.
		/// </summary>
		private static IList<ILoadInPoint> GetImpulsesOnMember(IPolyLine3D memberGeometry, IList<ILoadInPoint> prestresLcLoadsInPoint)
		{
			IList<ILoadInPoint> list = new List<ILoadInPoint>();
			foreach (ILoadInPoint item in prestresLcLoadsInPoint)
			{
				ILoadInPoint loadInPoint = item;
				if (GetBaseType(loadInPoint.Point) == typeof(PointOnLine))
				{
					IPointOnLine pointOnLine = loadInPoint.Point as IPointOnLine;
					// Both operands are interfaces, so this is a reference comparison: a load on
					// an equal but separate polyline is not matched.
					if (memberGeometry == pointOnLine.RefLine)
					{
						list.Add(loadInPoint);
					}
				}
			}
			// Sorted with ComparePositions so that callers can read the first and last entries as
			// the member's end loads.
			list.BubbleSort(ComparePositions);
			return list;
		}
	}
}
