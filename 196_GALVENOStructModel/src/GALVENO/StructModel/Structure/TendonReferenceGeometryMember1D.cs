using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A tendon laid along members: its reference curve is their axes, one after the other. It is
	/// a model item, as the tendon editor marks it modified when a tendon is copied.
	/// </summary>
	[Serializable]
	public class TendonReferenceGeometryMember1D : ElementBase, ITendonReferenceGeometryMember1D
	{
		/// <inheritdoc/>
		public IList<IMember1D> ListMember { get; } = new List<IMember1D>();

		/// <summary>
		/// Gets the members in their order along the tendon: from the member whose start no other
		/// member ends at, each next one starting where the last ended; members that continue no
		/// chain follow in the order they were given.
		/// </summary>
		public IEnumerable<IMember1D> SortedMembers
		{
			get
			{
				var left = this.ListMember.Where(m => m?.Geometry != null && m.Geometry.Segments.Any()).ToList();
				var sorted = new List<IMember1D>();
				while (left.Count > 0)
				{
					IMember1D next = left.FirstOrDefault(m => !left.Any(o => o != m && Meets(o, m))) ?? left[0];
					do
					{
						sorted.Add(next);
						left.Remove(next);
						IMember1D last = next;
						next = left.FirstOrDefault(m => Meets(last, m));
					}
					while (next != null);
				}

				return sorted;
			}
		}

		/// <inheritdoc/>
		public bool AxesRotation { get; set; }

		/// <summary>Gets the sorted members' axes, one after the other.</summary>
		public IPolyLine3D ReferenceCurve
		{
			get
			{
				var curve = new PolyLine3D();
				foreach (IMember1D member in this.SortedMembers)
				{
					foreach (ISegment3D segment in member.Geometry.Segments)
					{
						curve.Add(segment);
					}
				}

				return curve;
			}
		}

		private static bool Meets(IMember1D first, IMember1D second)
		{
			IPoint3D end = first.Geometry.Segments.Last().EndPoint, start = second.Geometry.Segments.First().StartPoint;
			return Math.Abs(end.X - start.X) < 1e-6 && Math.Abs(end.Y - start.Y) < 1e-6 && Math.Abs(end.Z - start.Z) < 1e-6;
		}
	}
}
