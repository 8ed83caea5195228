using System;
using CI.Geometry3D;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// Where a member of the joint sorter lies: its direction and the points along its axis.
	/// </summary>
	internal static class MemberGeometry
	{
		/// <summary>
		/// The member is vertical when the horizontal part of its unit direction is at most tolerance.
		/// </summary>
		public static bool IsVertical(Member member, double tolerance)
		{
			Vector3D direction = GeomOperation.Subtract(member.EndPoint, member.BeginPoint).GetNormalized();
			return Math.Sqrt(direction.X * direction.X + direction.Y * direction.Y) <= tolerance;
		}

		/// <summary>
		/// The member is horizontal when the vertical part of its unit direction is at most tolerance.
		/// </summary>
		public static bool IsHorizontal(Member member, double tolerance)
		{
			Vector3D direction = GeomOperation.Subtract(member.EndPoint, member.BeginPoint).GetNormalized();
			return Math.Abs(direction.Z) <= tolerance;
		}

		/// <summary>
		/// The position of the point's projection along the member (0 at its begin, 1 at its end),
		/// or -1 when the point lies farther than the settings' tolerance from the member's axis.
		/// </summary>
		public static double GetRelativePosition(Member member, IPoint3D point, SorterSettings settings)
		{
			Vector3D axis = GeomOperation.Subtract(member.EndPoint, member.BeginPoint);
			double lengthSquared = Vector3D.DotProduct(axis, axis);
			if (lengthSquared <= 0.0)
			{
				return -1.0;
			}

			double position = Vector3D.DotProduct(GeomOperation.Subtract(point, member.BeginPoint), axis) / lengthSquared;
			if (GetPointAt(member, position).Distance(point) > settings.Tolerance)
			{
				return -1.0;
			}

			return position;
		}

		/// <summary>
		/// The point at the relative position along the member's axis.
		/// </summary>
		public static IPoint3D GetPointAt(Member member, double position)
		{
			return GeomOperation.Add(member.BeginPoint, GeomOperation.Multiply(GeomOperation.Subtract(member.EndPoint, member.BeginPoint), position));
		}
	}
}
