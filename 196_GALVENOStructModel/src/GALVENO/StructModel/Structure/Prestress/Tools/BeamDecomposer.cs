using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure.Prestress.Tools
{
	/// <summary>Works out whether the members of a prestressed beam follow each other as one line.</summary>
	public static class BeamDecomposer
	{
		private const double Tolerance = 1e-6;

		/// <summary>
		/// Tells whether <paramref name="members"/>, in their order, form one continuous beam: each member begins
		/// where the one before ends, or a link of <paramref name="links"/> joins the two ends.
		/// </summary>
		/// <param name="members">The members in the order along the beam.</param>
		/// <param name="decomposition">For each member, its place along the beam, or -1 where it does not join the member before.</param>
		/// <param name="links">Members (rigid links) that may bridge a gap between two members, or null.</param>
		/// <returns>False when there is no member or a member has no geometry.</returns>
		public static bool IsValidBeam(IEnumerable<IMember1D> members, out IList<int> decomposition, IEnumerable<IMember1D> links = null)
		{
			decomposition = new List<int>();
			var list = members?.ToList() ?? new List<IMember1D>();
			if (list.Count == 0 || list.Any(m => m?.Geometry == null || m.Geometry.Count == 0))
			{
				return false;
			}

			IPoint3D previousEnd = null;
			for (int i = 0; i < list.Count; i++)
			{
				IPolyLine3D geometry = list[i].Geometry;
				IPoint3D begin = geometry[0].StartPoint;
				bool joined = previousEnd == null || begin.Distance(previousEnd) < Tolerance || IsLinked(previousEnd, begin, links);
				decomposition.Add(joined ? i : -1);
				previousEnd = geometry[geometry.Count - 1].EndPoint;
			}

			return true;
		}

		private static bool IsLinked(IPoint3D end, IPoint3D begin, IEnumerable<IMember1D> links)
		{
			return links != null && links.Where(l => l?.Geometry != null && l.Geometry.Count > 0).Any(l =>
			{
				IPoint3D a = l.Geometry[0].StartPoint;
				IPoint3D b = l.Geometry[l.Geometry.Count - 1].EndPoint;
				return (a.Distance(end) < Tolerance && b.Distance(begin) < Tolerance) || (b.Distance(end) < Tolerance && a.Distance(begin) < Tolerance);
			});
		}
	}
}
