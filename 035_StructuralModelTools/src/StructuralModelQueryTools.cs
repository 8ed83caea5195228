using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace StructuralModelTools
{
	/// <summary>
	/// Queries on the structural model's items.
	/// </summary>
	public static class StructuralModelQueryTools
	{
		/// <summary>
		/// Adds to the lists the lateral-torsional buckling restraints of a member: those of the
		/// storage that lie on the member's axis, and those attached to the member as its
		/// attributes; each once.
		/// </summary>
		public static void GetLTBRestrainsForMember1D(IMember1D member, IContainerStorage storage, ref IList<ILTBRestraintPoint> pointsLTB, ref IList<ILTBRestraintLine> linesLTB)
		{
			if (storage != null)
			{
				if (storage.TryGetContainer(out IContainer<ILTBRestraintPoint> points))
				{
					foreach (ILTBRestraintPoint point in points)
					{
						if (point.Point != null && point.Point.PolyLine == member.Geometry && !pointsLTB.Contains(point))
						{
							pointsLTB.Add(point);
						}
					}
				}

				if (storage.TryGetContainer(out IContainer<ILTBRestraintLine> lines))
				{
					foreach (ILTBRestraintLine line in lines)
					{
						if (line.BeginPoint != null && line.BeginPoint.PolyLine == member.Geometry && !linesLTB.Contains(line))
						{
							linesLTB.Add(line);
						}
					}
				}
			}

			if (member is IMemberAttributes attributes)
			{
				foreach (ILTBRestraintPoint point in attributes.GetAttributesOfType<ILTBRestraintPoint>())
				{
					if (!pointsLTB.Contains(point))
					{
						pointsLTB.Add(point);
					}
				}

				foreach (ILTBRestraintLine line in attributes.GetAttributesOfType<ILTBRestraintLine>())
				{
					if (!linesLTB.Contains(line))
					{
						linesLTB.Add(line);
					}
				}
			}
		}

		/// <summary>
		/// Gets the members of the storage that have an element beginning or ending with the cross-section.
		/// </summary>
		public static IList<IMember1D> GetMembersWithThatCrossSection(GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, IContainerStorage storage)
		{
			if (!storage.TryGetContainer(out IContainer<IMember1D> members))
			{
				return new List<IMember1D>();
			}

			return members.Where(m => m.Elements1D.Any(e => e.CrossSectionBegin == css || e.CrossSectionEnd == css)).ToList();
		}
	}
}
