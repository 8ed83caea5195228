/*
 * Finds design members related to a point and finds the chain of members that could be merged with
 * a chosen one. A merge chain keeps only members whose cross-section matches the main member's. It
 * then walks outward from each of the main member's ends through members that share that end point
 * and run in the same direction. The walk uses a shared list of processed ids so no member is
 * taken twice. It also checks that a set of selected member ids all belong to one sub structure.
 */
namespace StructuralModelTools
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CI.DataModel;
	using CI.Geometry3D;
	using CI.CrossSection;
	using CI.ReinforcedSection;
	using GALVENO.StructModel.Structure;

	using CI.Common.CheckMember;

	using GALVENO.StructModel.Libraries.CrossSection;

	public static class DesignMemberTool
	{
		#region public methods

		/// <summary>
		/// Each member is tested through a ConnectionPoint placed at the point; the result keeps
		/// the input order.
		/// </summary>
		public static IEnumerable<IModelItem> GetMembersRelatedWithPoint(IPoint3D point, IEnumerable<IDesignMember> designMembers)
		{
			List<IModelItem> retVal = new List<IModelItem>();

			foreach (var member in designMembers)
			{
				if (IsMemberRelatedWithPoint(member, point))
					retVal.Add(member);
			}

			return retVal;
		}

		/// <summary>
		/// The result is ordered along the chain: members found beyond the start end come first,
		/// farthest first, then the main member, then members beyond the far end, nearest first.
		/// For example, with collinear members C→B→A→D→E and A as main, the result is C, B, A, D,
		/// E.
		/// </summary>
		public static IEnumerable<IDesignMember> GetDesignMembersPossibleToMerge(IDesignMember mainDesingMember, IEnumerable<IDesignMember> designMembers)
		{
			List<int> processIds;
			List<IDesignMember> designMemmbersWithSameAngle = GetDesignMembersWithSameCss(mainDesingMember, designMembers);
			var ends = GetMemberEnds(mainDesingMember);

			processIds = new List<int>();

			processIds.Add(mainDesingMember.Id);
			
			List<IDesignMember> oneSideNeighbours = FindNeighbours(ends.Item1, mainDesingMember, designMemmbersWithSameAngle, processIds, true);
			// The ids are already in the list, added inside FindNeighbours, so this only adds
			// duplicates that do not change the Exists checks.
			oneSideNeighbours.ForEach((i) => processIds.Add(i.Id));
			oneSideNeighbours.Add(mainDesingMember);

			oneSideNeighbours.AddRange(FindNeighbours(ends.Item2, mainDesingMember, designMemmbersWithSameAngle, processIds, false));

			return oneSideNeighbours;
		}

		private static List<IDesignMember> GetDesignMembersWithSameCss(IDesignMember mainDesingMember, IEnumerable<IDesignMember> designMembers)
		{
			List<IDesignMember> retVal = new List<IDesignMember>();

			ICrossSection crossSection = mainDesingMember.SubStructure.GetCrossSection();

			foreach (var member in designMembers)
			{
				if (IsCssSame(member.SubStructure.GetCrossSection(), crossSection))
					retVal.Add(member);
			}

			return retVal;
		}

		/// <summary>
		/// Method checks if all sub structures contains the members in list of selected members
		/// </summary>
		public static bool CheckIfMergeOfSelectedMembersIsPossible(List<ISubStructure> subStructuresList, List<int> listOfSelectedMembers)
		{
			bool multipleSection = false;
			bool multipleSubstructures = false;

			// The first selected id decides the reference sub structure. Its direct Members are
			// searched first, and LinkedMembers only when no sub structure owns it directly.
			ISubStructure firstMulti = subStructuresList.Find(x => x.DesignMembers.Members.ToList().Find(z => z.Id == listOfSelectedMembers[0]) != null);

			if (firstMulti == null)
			{
				firstMulti = subStructuresList.Find(x => x.DesignMembers.LinkedMembers.ToList().Find(z => z.Id == listOfSelectedMembers[0]) != null);

				if (firstMulti != null)
					multipleSubstructures = true;
			}
			else
			{
				multipleSection = true;
			}

			bool retVal = false;

			// Returns true when no later id breaks the rule. If the first id is in no sub
			// structure, any later id found anywhere fails. Otherwise every later id must be in
			// the same collection of the reference sub structure. A single id always passes.
			for (int i = 1; i < listOfSelectedMembers.Count; i++)
			{
				if (!multipleSection && !multipleSubstructures) 
				{
					if (subStructuresList.Find(x => x.DesignMembers.LinkedMembers.ToList().Find(z => z.Id == listOfSelectedMembers[i]) != null || x.DesignMembers.Members.ToList().Find(z => z.Id == listOfSelectedMembers[i]) != null) != null)
					{
						retVal = true;
						break;
					}
				}
				else if (multipleSection && !multipleSubstructures)
				{
					if (firstMulti.DesignMembers.Members.ToList().Find(x => x.Id == listOfSelectedMembers[i]) == null)
					{	
						retVal = true;
						break;
					}
				}
				else if (!multipleSection & multipleSubstructures)
				{
					if (firstMulti.DesignMembers.LinkedMembers.ToList().Find(x => x.Id == listOfSelectedMembers[i]) == null)
					{
						retVal = true;
						break;
					}
				}
			}

			return !retVal;
		}

		/// <summary>
		/// Returns the cross-section shared by the begin and end of every element of every
		/// IMember1D item, compared by Id. It returns null on the first mismatch or when no element
		/// is seen; other item types are skipped.
		/// </summary>
		private static ICrossSection GetSameCss(IList<IModelItem> modelItems)
		{
			ICrossSection retVal = null;

			foreach (var m in modelItems)
			{
				if (m is IMember1D member)
				{
					foreach (var element in member.Elements)
					{
						if (retVal == null)
							retVal = element.CrossSectionBegin;
						else
						{
							if (retVal.Id != element.CrossSectionBegin.Id)
								return null;
						}

						if (retVal.Id != element.CrossSectionEnd.Id)
							return null;
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Compares by Id with null handling: two null sections count as equal, and one null
		/// against one set section does not.
		/// </summary>
		private static bool IsCssSame(ICrossSection css1, ICrossSection css2)
		{
			int? id1 = css1?.Id;
			int? id2 = css2?.Id;

			if (id1.GetValueOrDefault() == id2.GetValueOrDefault() &
				id1.HasValue == id2.HasValue)
				return true;

			return false;
		}

		/// <summary>
		/// Follows only the first unprocessed member that touches the point, so the result is a
		/// single chain, not a branching set. The recursion continues from that member's opposite
		/// end.
		/// </summary>
		private static List<IDesignMember> FindNeighbours(IPoint3D point, IDesignMember mainMember, List<IDesignMember> foundMembers, List<int> processItems, bool revertAdding)
		{
			foreach (var member in foundMembers)
			{
				if (!processItems.Exists(i => i == member.Id))
				{
					var ends = GetMemberEnds(member);

					if (IsConnected(point, mainMember, ends.Item1, member)) 
					{
						processItems.Add(member.Id);
						List<IDesignMember> retVal = new List<IDesignMember>();
						
						if (revertAdding)
						{
							retVal.AddRange(FindNeighbours(ends.Item2, member, foundMembers, processItems, revertAdding));
							retVal.Add(member);
						}
						else
						{
							retVal.Add(member);
							retVal.AddRange(FindNeighbours(ends.Item2, member, foundMembers, processItems, revertAdding));
						}

						return retVal;
					}
					else if (IsConnected(point, mainMember, ends.Item2, member))
					{
						processItems.Add(member.Id);
						List<IDesignMember> retVal = new List<IDesignMember>();

						if (revertAdding)
						{
							retVal.AddRange(FindNeighbours(ends.Item1, member, foundMembers, processItems, revertAdding));
							retVal.Add(member);
						}
						else
						{
							retVal.Add(member);
							retVal.AddRange(FindNeighbours(ends.Item1, member, foundMembers, processItems, revertAdding));
						}
						
						return retVal;
					}
				}
			}

			return new List<IDesignMember>();
		}

		private static bool IsConnected(IPoint3D point1, IDesignMember member1, IPoint3D point2, IDesignMember member2)
		{
			// Members connect only when they touch within 1e-10 and their first-to-last directions
			// match within 1e-3, so members running the opposite way are not joined.
			if (Point3DUtils.AreEqual(point1, point2, 1e-10))
			{
				var ends1 = GetMemberEnds(member1);
				var ends2 = GetMemberEnds(member2);

				Vector3D vec1 = ends1.Item2.Substract(ends1.Item1);
				Vector3D vec2 = ends2.Item2.Substract(ends2.Item1);

				return vec1.Normalize.IsEqual(vec2.Normalize, 1e-3);
			}

			return false;
		}

		/// <summary>
		/// Assumes every sub structure item is an IMember1D whose geometry has at least one
		/// segment. The ends are the start of the first segment of the first item and the end of
		/// the last segment of the last item.
		/// </summary>
		public static Tuple<IPoint3D, IPoint3D> GetMemberEnds(IDesignMember designMember)
		{
			IPoint3D first = (designMember.SubStructure[0] as IMember1D).Geometry.Segments[0].StartPoint;
			IPolyLine3D lastMemberCurve = (designMember.SubStructure[designMember.SubStructure.Count - 1] as IMember1D).Geometry;
			IPoint3D second = lastMemberCurve.Segments[lastMemberCurve.Segments.Count - 1].EndPoint;
			return new Tuple<IPoint3D, IPoint3D>(first, second);
		}

		private static bool IsMemberRelatedWithPoint(IDesignMember designMember, IPoint3D point)
		{
			ConnectionPoint cPoint = new ConnectionPoint();
			cPoint.SetPosition(point);
			return cPoint.IsRelatedWith(designMember);
		}

		#endregion
	}
}
