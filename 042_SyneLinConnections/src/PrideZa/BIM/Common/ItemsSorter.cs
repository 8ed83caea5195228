using GALVENO;
using CI.Common;
using CI.Geometry3D;
using Common.StructuralElements;
using PrideZa.BIM;
using PrideZa.BIM.geometryParts;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
#if StandAloneComponent
using PrideZa.Dis;
using PrideZa.StructuralElements;
#endif

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// Sorter for UI
	/// </summary>
	public partial class ItemsSorter
	{
		private const double deg5 = 0.08726646259971647;

		private const double rad5 = 0.087156;

		/// <summary>
		/// Sort the data to be accepted by the ConDesign
		/// </summary>
		/// <param name="data">All model data</param>
		/// <param name="settings">Sorter settings</param>
		/// <returns>Returns the sorted model data</returns>
		public SorterResult Sort(SorterData data, SorterSettings settings)
		{
			SorterSettings sortSettings = settings;

			data.Members = data.Members?.Distinct(new ObjectEqualityComparer())?.Cast<Member>();
			data.Plates = data.Plates?.Distinct(new ObjectEqualityComparer())?.Cast<Plate>();
			data.FastenerGrid = data.FastenerGrid?.Distinct(new ObjectEqualityComparer())?.Cast<FastenerGrid>();
			data.Welds = data.Welds?.Distinct(new ObjectEqualityComparer())?.Cast<Weld>();

			SortNode[] sorterNodes = data.Members.SelectMany((member, memberId) =>
			{
				Rect bounds = member.CrossSectionBounds;
				double memberDiameter = Math.Max(bounds.Width, bounds.Height);

				BoundingBox3D surroundingsForStart = new BoundingBox3D();
				surroundingsForStart.MaxX = memberDiameter * sortSettings.Multiplier1;
				surroundingsForStart.MaxY = bounds.Right * sortSettings.Multiplier2;
				surroundingsForStart.MaxZ = bounds.Bottom * sortSettings.Multiplier3;
				surroundingsForStart.MinX = -memberDiameter * sortSettings.Multiplier4;
				surroundingsForStart.MinY = bounds.Left * sortSettings.Multiplier2;
				surroundingsForStart.MinZ = bounds.Top * sortSettings.Multiplier3;

				BoundingBox3D surroundingsForEnd = new BoundingBox3D();
				surroundingsForEnd.MaxX = memberDiameter * sortSettings.Multiplier4;
				surroundingsForEnd.MaxY = bounds.Right * sortSettings.Multiplier2;
				surroundingsForEnd.MaxZ = bounds.Bottom * sortSettings.Multiplier3;
				surroundingsForEnd.MinX = -memberDiameter * sortSettings.Multiplier1;
				surroundingsForEnd.MinY = bounds.Left * sortSettings.Multiplier2;
				surroundingsForEnd.MinZ = bounds.Top * sortSettings.Multiplier3;

				return new[]
				{
					new SortNode(memberId * 2 + 1, member.BeginPoint, surroundingsForStart, member),
					new SortNode(memberId * 2 + 2, member.EndPoint, surroundingsForEnd, member)
				};
			}).ToArray();

			foreach (SortNode node in sorterNodes)
			{
				List<SortNode> sorterNodesList = sorterNodes.ToList();
				while (FindNeighbours(sorterNodesList, node, sortSettings))
				{
				}
			}

			List<Joint> joints = new List<Joint>();
			List<SortNode> processedNodes = new List<SortNode>();

			List<Plate> remainingPlates = data.Plates?.ToList() ?? new List<Plate>();
			foreach (SortNode node in sorterNodes.Where(candidate => candidate.ConnectedMembers.Count > 0).OrderByDescending(candidate => candidate.ConnectedMembers.Count))
			{
				if (processedNodes.Contains(node))
				{
					continue;
				}

				processedNodes.Add(node);

				List<(Member member, bool isTaper)> addedNodes = new List<(Member member, bool isTaper)>();
				addedNodes.Add((node.Master, true));

				AddConnectedMembers(node, node.ConnectedMembers, sortSettings, processedNodes, addedNodes);

				List<Plate> connectedPlates = new List<Plate>();
				while (AddConnectedPlates(remainingPlates, connectedPlates, node))
				{
				}

				FastenerGrid[] grids = data.FastenerGrid?.Where(grid => node.IsAtLocation(grid.CoordinateSystem.Origin, 1e-10)).ToArray() ?? new FastenerGrid[0];

				Item[] items = addedNodes.Select(added => added.member).OfType<Item>().Concat(connectedPlates).ToArray();

				Weld[] welds = data.Welds?.Where(weld => items.Contains(weld.ConnectedItem1) && items.Contains(weld.ConnectedItem2)).ToArray() ?? new Weld[0];

				List<(Member member, bool isTaper)> innerMembers = addedNodes
					.Where(added => node.IsAtLocation(added.member.BeginPoint, 1e-10) && node.IsAtLocation(added.member.EndPoint, 1e-10))
					.ToList();

				addedNodes = addedNodes
					.Except(innerMembers)
					.GroupBy(added => added.member)
					.Select(group => (group.Key, group.Any(added => added.isTaper)))
					.ToList();

				innerMembers.AddRange(data.Members
					.Where(m => node.IsAtLocation(m.BeginPoint, sortSettings.Tolerance) && node.IsAtLocation(m.EndPoint, sortSettings.Tolerance))
					.Select(m => (m, true)));
				processedNodes.AddRange(innerMembers.SelectMany(inner => sorterNodes.Where(other => ReferenceEquals(other.Location, inner.member.BeginPoint) || ReferenceEquals(other.Location, inner.member.EndPoint))));

				if (addedNodes.Count <= 0)
				{
					continue;
				}

				(Member member, bool isTaper) jointMemberData = SelectBestMember(addedNodes, node);
				if (jointMemberData.member != null || jointMemberData.isTaper)
				{
					addedNodes.Remove(jointMemberData);
					addedNodes.Insert(0, jointMemberData);
				}

				Joint join = new Joint(node.Location);

				join.SetMembers(addedNodes.Select(valueTuple => valueTuple.member).Distinct().ToArray());
				join.TaperedMembers = innerMembers.Select(inner => inner.member).Distinct().ToArray();

				join.AddPlates(connectedPlates);
				join.AddFasteners(grids);
				join.AddWelds(welds);

				joints.Add(join);
			}

			return new SorterResult(joints);
		}

		internal static (Member member, bool isTaper) SelectBestMember(IEnumerable<(Member member, bool isTaper)> nodesFor1D, SortNode nodeFor)
		{
			IEnumerable<(Member member, bool isTaper)> secondaryNodes = nodesFor1D.Where(node => !node.isTaper);
			if (secondaryNodes.Any())
			{
				IEnumerable<(Member member, bool isTaper)> remainingNodes1D = nodesFor1D.Except(secondaryNodes);

				if (!secondaryNodes.Skip(1).Any())
				{
					(Member member, bool isTaper) nearest = secondaryNodes.First();
					(Member member, bool isTaper) suitableMember = FindLargestMemberTuple(remainingNodes1D.Where(node => RectExtensions.IsEqual(node.member.CrossSectionBounds, nearest.member.CrossSectionBounds)));
					if (IsValidGeometry(nearest.member) && (suitableMember.member != null || suitableMember.isTaper))
					{
						return suitableMember;
					}

					return nearest;
				}

				(Member member, bool isTaper) neighbor = FindLargestMemberTuple(remainingNodes1D);
				(Member member, bool isTaper) suitableMember1;
				if (neighbor.member == null && !neighbor.isTaper)
				{
					suitableMember1 = default((Member member, bool isTaper));
				}
				else
				{
					suitableMember1 = FindLargestMemberTuple(secondaryNodes.Where(node => RectExtensions.IsEqual(node.member.CrossSectionBounds, neighbor.member.CrossSectionBounds)));
				}

				if (suitableMember1.member != null || suitableMember1.isTaper)
				{
					return suitableMember1;
				}

				(Member member, bool isTaper) suitableMember2 = FindLargestBeamTuple(secondaryNodes);
				if (suitableMember2.member != null || suitableMember2.isTaper)
				{
					return suitableMember2;
				}

				(Member member, bool isTaper) suitableMember3 = FindLargestColumnTuple(secondaryNodes);
				if (suitableMember3.member != null || suitableMember3.isTaper)
				{
					return suitableMember3;
				}

				return FindLargestMemberTuple(secondaryNodes);
			}

			IEnumerable<(Member member, bool isTaper)> beams = GetBeamsTuple(nodesFor1D);
			if (beams.Any())
			{
				IEnumerable<(Member member, bool isTaper)> lowerBeams = beams.Where(node =>
				{
					if (node.member.BeginPoint.Z < nodeFor.Location.Z && !nodeFor.IsAtLocation(node.member.BeginPoint, 1e-10))
					{
						return true;
					}

					if (node.member.EndPoint.Z < nodeFor.Location.Z)
					{
						return !nodeFor.IsAtLocation(node.member.EndPoint, 1e-10);
					}

					return false;
				});

				if (lowerBeams.Any())
				{
					return FindLargestMemberTuple(lowerBeams);
				}

				return FindLargestMemberTuple(beams);
			}

			IEnumerable<(Member member, bool isTaper)> columns = GetColumnsTuple(nodesFor1D);
			if (columns.Any())
			{
				(Member member, bool isTaper) largestMember = FindLargestMemberTuple(nodesFor1D);
				(Member member, bool isTaper) largestRotatedColumn = FindLargestMemberTuple(columns.Where(node => IsValidGeometry(node.member)));
				if (!(largestRotatedColumn.member == null && !largestRotatedColumn.isTaper)
					&& RectExtensions.IsEqual(largestMember.member.CrossSectionBounds, largestRotatedColumn.member.CrossSectionBounds))
				{
					return largestMember;
				}

				return FindLargestMemberTuple(columns);
			}

			return FindLargestMemberTuple(nodesFor1D);
		}

		private static (Member member, bool isTaper) FindLargestMemberTuple(IEnumerable<(Member member, bool isTaper)> nodesFor1D)
		{
			return nodesFor1D.MaxByOrDefault(MaxValueSelector);
		}

		private static IEnumerable<(Member member, bool isTaper)> GetColumnsTuple(IEnumerable<(Member member, bool isTaper)> nodesFor1D)
		{
			return nodesFor1D.Where(node => MemberGeometry.IsVertical(node.member, rad5));
		}

		private static IEnumerable<(Member member, bool isTaper)> GetBeamsTuple(IEnumerable<(Member member, bool isTaper)> nodesFor1D)
		{
			return nodesFor1D.Where(node => MemberGeometry.IsHorizontal(node.member, rad5));
		}

		private static (Member member, bool isTaper) FindLargestColumnTuple(IEnumerable<(Member member, bool isTaper)> nodesFor1D)
		{
			return GetColumnsTuple(nodesFor1D).MaxByOrDefault(MaxValueSelector);
		}

		private static (Member member, bool isTaper) FindLargestBeamTuple(IEnumerable<(Member member, bool isTaper)> nodesFor1D)
		{
			return GetBeamsTuple(nodesFor1D).MaxByOrDefault(MaxValueSelector);
		}

		private static double MaxValueSelector((Member member, bool isTaper) node)
		{
			Rect bounds = node.member.CrossSectionBounds;
			return Math.Max(bounds.Width, bounds.Height);
		}

		private static bool IsValidGeometry(Member member)
		{
			CI.Geometry3D.Vector3D orientationalVector = new CI.Geometry3D.Vector3D();
			if (MemberGeometry.IsVertical(member, 1e-9))
			{
				orientationalVector = member.CoordinateSystem.AxisY;
				return IsNotAxisAligned(CI.Geometry3D.Vector3D.DotProduct(orientationalVector.GetNormalized(), new CI.Geometry3D.Vector3D(0.0, 0.0, 1.0)));
			}

			if (MemberGeometry.IsHorizontal(member, 1e-9))
			{
				return false;
			}

			orientationalVector.CopyFrom(member.CoordinateSystem.AxisX);
			orientationalVector.Z = 0.0;
			CI.Geometry3D.Vector3D horizontalAxis = orientationalVector;
			orientationalVector = CI.Geometry3D.Vector3D.CrossProduct(member.CoordinateSystem.AxisX, horizontalAxis);
			return IsNotAxisAligned(CI.Geometry3D.Vector3D.DotProduct(orientationalVector.GetNormalized(), member.CoordinateSystem.AxisY));
		}

		private static void AddConnectedMembers(SortNode nodeFor, List<NodeConnection> connections, SorterSettings settings, List<SortNode> processedNodes, List<(Member member, bool isTaper)> addedNodes)
		{
			foreach (NodeConnection connection in connections)
			{
				if (processedNodes.Contains(connection.Node))
				{
					continue;
				}

				addedNodes.Add((connection.ConnectedMember, connection.IsPrimary));

				if (connection.Node != null)
				{
					nodeFor.AddConnectedNodes(connection.Node);
				}
				else
				{
					Member member = connection.ConnectedMember;
					Rect bounds = member.CrossSectionBounds;
					double memberDiameter = Math.Max(bounds.Width, bounds.Height);

					BoundingBox3D surroundings = new BoundingBox3D();
					surroundings.MaxX = memberDiameter * settings.Multiplier1;
					surroundings.MaxY = bounds.Right * settings.Multiplier2;
					surroundings.MaxZ = bounds.Bottom * settings.Multiplier3;
					surroundings.MinX = -memberDiameter * settings.Multiplier4;
					surroundings.MinY = bounds.Left * settings.Multiplier2;
					surroundings.MinZ = bounds.Top * settings.Multiplier3;

					IPoint3D location = GeomOperation.Add(member.BeginPoint, GeomOperation.Multiply(GeomOperation.Subtract(member.EndPoint, member.BeginPoint), connection.RelativePosition));
					nodeFor.AddConnectedNodes(new SortNode(-1, location, surroundings, member));
				}

				if (connection.Node != null)
				{
					processedNodes.Add(connection.Node);
				}

				if (settings.SearchRecursively && connection.Node != null)
				{
					AddConnectedMembers(nodeFor, connection.Node.ConnectedMembers, settings, processedNodes, addedNodes);
				}
			}
		}

		private static bool FindNeighbours(List<SortNode> nodes,
											SortNode topLevelNode,
											SorterSettings settings)
		{
			bool foundConnection = false;
			for (int iMem = nodes.Count - 1; iMem >= 0; iMem--)
			{
				SortNode node = nodes[iMem];
				if (ReferenceEquals(node.Master, topLevelNode.Master))
				{
					continue;
				}

				if (topLevelNode.IsAtLocation(node.Location, 1e-10))
				{
					topLevelNode.ConnectedMembers.Add(new NodeConnection(node, node.PositionFactor));
					topLevelNode.AddConnectedNodes(node);
					foundConnection = true;
					nodes.Remove(node);
				}
				else if (topLevelNode.ConnectedMembers.Find(connection => ReferenceEquals(connection.ConnectedMember, node.Master)) == null)
				{
					double position = MemberGeometry.GetRelativePosition(node.Master, topLevelNode.Location, settings);
					if (position >= 0.0 && position <= 1.0)
					{
						topLevelNode.ConnectedMembers.Add(new NodeConnection(node.Master, position));
						foundConnection = true;
						topLevelNode.AddConnectedNodes(new SortNode(0, MemberGeometry.GetPointAt(node.Master, position), node.Surroundings, node.Master));
						nodes.Remove(node);
					}
				}
			}

			return foundConnection;
		}

		private static bool AddConnectedPlates(List<Plate> remainingPlates, List<Plate> connectedPlates, SortNode node)
		{
			bool added = false;
			for (int iPlate = remainingPlates.Count - 1; iPlate >= 0; iPlate--)
			{
				Plate plate = remainingPlates[iPlate];
				Point3D[] points = plate.Points.Select(p => p.ToPoint3D()).ToArray();

				Point3D center = GetCenter(points);
				Point3D perimeterCenter = GetCenterf(points);
				Point3D areaCenter = GetCenter1(points);
				double radius = plate.t * 2.0;

				if (!node.IsAtLocation(center, radius))
				{
					if (!node.IsAtLocation(perimeterCenter, radius))
					{
						if (!node.IsAtLocation(areaCenter, radius) && !points.Any(point => node.IsAtLocation(point, radius)))
						{
							continue;
						}
					}
				}

				added = true;
				node.AddConnectedNodes(points);
				remainingPlates.RemoveAt(iPlate);
				connectedPlates.Add(plate);
			}

			return added;
		}

		private static Point3D GetCenter(IList<Point3D> points)
		{
			double x = 0.0;
			double y = 0.0;
			double z = 0.0;
			int count = points.Count;
			for (int i = 0; i < count; i++)
			{
				x += points[i].X;
				y += points[i].Y;
				z += points[i].Z;
			}

			Point3D c = new Point3D(x / count, y / count, z / count);
			return c;
		}

		private static Point3D GetCenterf(IList<Point3D> points)
		{
			double x = 0.0;
			double y = 0.0;
			double z = 0.0;
			double sum = 0.0;
			int count = points.Count;
			Point3D minusOne = points[count - 1];
			double prevX = minusOne.X;
			minusOne = points[count - 1];
			double prevY = minusOne.Y;
			minusOne = points[count - 1];
			double prevZ = minusOne.Z;

			for (int i = 0; i < count; i++)
			{
				Point3D iPoint = points[i];
				double currentX = iPoint.X;
				iPoint = points[i];
				double currentY = iPoint.Y;
				iPoint = points[i];
				double currentZ = iPoint.Z;

				double distX = currentX - prevX;
				double distY = currentY - prevY;
				double distZ = currentZ - prevZ;

				double distance = Math.Sqrt(distX * distX + distY * distY + distZ * distZ);

				x += (prevX + currentX) / 2.0 * distance;
				y += (prevY + currentY) / 2.0 * distance;
				z += (prevZ + currentZ) / 2.0 * distance;
				sum += distance;

				prevX = currentX;
				prevY = currentY;
				prevZ = currentZ;
			}

			Point3D c = new Point3D(x / sum, y / sum, z / sum);
			return c;
		}

		private static Point3D GetCenter1(IList<Point3D> points)
		{
			double x = 0.0;
			double y = 0.0;
			double z = 0.0;
			double sum = 0.0;
			Point3D first = points[0];
			Point3D a = points[1];
			int count = points.Count;

			for (int i = 2; i < count; i++)
			{
				Point3D b = points[i];
				Vector3D vecA = b - first;
				Vector3D vecB = b - a;
				Vector3D cross = Vector3D.CrossProduct(vecA, vecB);
				double area = cross.Length / 2.0;
				x += area * (first.X + a.X + b.X) / 3.0;
				y += area * (first.Y + a.Y + b.Y) / 3.0;
				z += area * (first.Z + a.Z + b.Z) / 3.0;
				sum += area;

				a = b;
			}

			Point3D c = new Point3D(x / sum, y / sum, z / sum);
			return c;
		}

		internal static bool IsNotAxisAligned(double cosAngle)
		{
			double angle = Math.Acos(Math.Abs(cosAngle));
			double actualAngle = Math.PI / 2.0 - angle;
			if (MathHelper.IsLessOrEqual(angle, deg5, 1e-10) || MathHelper.IsLessOrEqual(actualAngle, deg5, 1e-10))
			{
				return false;
			}

			return true;
		}
	}
}
