/*
 * Creates, adds and removes check positions on the compound check member that belongs to a design
 * member. Generation turns the view model's settings into a series of relative or absolute
 * positions, either per 1D member or along the whole design member. It hands each position to
 * AddNewPosition, which looks up the check member, maps member positions onto the leading member
 * and adds the new position. Generation and both removal methods call Modify on the check member
 * and Commit on the structural model once after their changes, so these two steps follow a whole
 * batch of edits rather than each single position.
 */
using CI.Common.CheckMember;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Common;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using StructureTools = StructuralModelTools;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Member check position operation
	/// </summary>
	internal class CheckPositionOperation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CheckPositionOperation"/> class.
		/// </summary>
		public CheckPositionOperation()
		{

		}

		#region Generation

		/// <summary>
		/// Generates the check position.
		/// </summary>
		/// <param name="project">Model</param>
		/// <param name="designMember">Team to which the positions will be added</param>
		/// <param name="checkPositionGenerationViewModel">Parameters for positions generation</param>
		/// <returns>Empty list if generation failed, list of generated positions if success</returns>
		internal static IList<ICheckPositionOnDesignMember1D> GenerateCheckPosition(TendonDesignerProject project, IDesignMember designMember, CheckPositionGenerationViewModel checkPositionGenerationViewModel)
		{
			// Stays empty when there is no design member or no check member, so callers get an
			// empty list rather than null.
			IList<ICheckPositionOnDesignMember1D> checkPositionOnDesignMember1ds = new List<ICheckPositionOnDesignMember1D>();
			if(designMember == null)
			{
				return checkPositionOnDesignMember1ds;
			}
			ICheckMember cm = StructureTools.MemberDesignGroupTools.GetCheckMember(project.StructuralModel, designMember);
			if(cm == null)
			{
				return checkPositionOnDesignMember1ds;
			}

			// OnMember chooses between a separate series on each 1D member of the design member
			// and one series over the design member's full length; members that are not 1D are
			// dropped by OfType.
			if(checkPositionGenerationViewModel.OnMember)
			{
				foreach(IMember1D memeber1D in designMember.Members.OfType<IMember1D>())
				{
					GeneratePositionsOnMember(project, designMember, memeber1D, checkPositionGenerationViewModel);
				}
			}
			else
			{
				GeneratePositionsOnDesignMember(project, designMember, checkPositionGenerationViewModel);
			}
			// Modify and Commit run once after every position has been added, since AddNewPosition
			// itself does neither.
			cm.Modify();
			project.StructuralModel.Commit();
			// The result is every design-member check position the compound check member holds
			// after generation, not only the ones added in this call.
			return ((ICompoundCheckMember1D)(cm as ICompoundCheckMember1D)).CheckPositions.OfType<ICheckPositionOnDesignMember1D>().ToList();
		}

		/// <summary>
		/// Relative mode spaces PositionsNumber interior points evenly with a step of
		/// 1/(PositionsNumber+1) and adds the two ends at 0 and 1 when OnEnds is set; absolute mode
		/// steps by PositionsDistance along the design member's length.
		/// </summary>
		private static void GeneratePositionsOnDesignMember(TendonDesignerProject project, IDesignMember designMember, CheckPositionGenerationViewModel checkPositionGenerationViewModel)
		{
			if(project == null || designMember == null)
			{
				return;
			}
			DesignMemberWrapper desingMemberWrapper = new DesignMemberWrapper(designMember);
			double length = desingMemberWrapper.Length;
			double offset;
			int count, i;

			if(checkPositionGenerationViewModel.IsRelative)
			{
				// For example PositionsNumber 3 gives a step of 0.25: with OnEnds the five
				// positions are 0, 0.25, 0.5, 0.75 and 1, and without it the three are 0.25, 0.5
				// and 0.75.
				offset = 1.0 / (checkPositionGenerationViewModel.PositionsNumber + 1);
				double start = checkPositionGenerationViewModel.OnEnds ? 0.0 : offset;
				count = checkPositionGenerationViewModel.OnEnds ? checkPositionGenerationViewModel.PositionsNumber + 2 : checkPositionGenerationViewModel.PositionsNumber;
				for(i = 0; i < count; i++)
				{
					double position = start + i * offset;
					// No member is passed here; this path is only reached when OnMember is false,
					// and AddNewPosition rejects a null member only when OnMember is set.
					AddNewPosition(project, designMember, null, checkPositionGenerationViewModel.OnMember, checkPositionGenerationViewModel.IsRelative, position);
				}
			}
			else
			{
				// Slots include both ends, so a length of 10 with a distance of 3 gives ceil(3.33)
				// + 1 = 5 slots at 0, 3, 6, 9 and 12, and the last is clamped to 10. A distance of
				// zero generates no positions.
				if(checkPositionGenerationViewModel.PositionsDistance == 0.0)
				{
					return;
				}
				double count1 = Math.Ceiling(length / checkPositionGenerationViewModel.PositionsDistance) + 1;
				for(int i1 = 0; i1 < count1; i1++)
				{
					// The first and last slots are the two ends; they are skipped unless OnEnds is
					// set.
					if(!(checkPositionGenerationViewModel.OnEnds || i1 != 0 && i1 != count1 - 1))
					{
						continue;
					}
					double position = i1 * checkPositionGenerationViewModel.PositionsDistance;
					position = Math.Max(position, 0);
					position = Math.Min(position, length);
					// Only a position that falls on some 1D member is added; the member found is
					// passed along, but the position stays the distance along the whole design
					// member.
					IMember1D member1D = desingMemberWrapper.GetMember1D(position, false, true, out double relativePosion, out double positionOnMember);
					if (member1D != null)
					{
						AddNewPosition(project, designMember, member1D, checkPositionGenerationViewModel.OnMember, checkPositionGenerationViewModel.IsRelative, position);
					}
				}
			}
		}

		/// <summary>
		/// Follows the same spacing rules as the design-member variant, but measures along a single
		/// 1D member whose length comes from its geometry, and every position is added with that
		/// member.
		/// </summary>
		private static void GeneratePositionsOnMember(TendonDesignerProject project, IDesignMember designMember, IMember1D member, CheckPositionGenerationViewModel checkPositionGenerationViewModel)
		{
			if(project == null || member == null)
			{
				return;
			}
			double offset;
			int i, count;
			if(checkPositionGenerationViewModel.IsRelative)
			{

				offset = 1.0 / (checkPositionGenerationViewModel.PositionsNumber + 1);
				double start = checkPositionGenerationViewModel.OnEnds ? 0.0 : offset;
				count = checkPositionGenerationViewModel.OnEnds ? checkPositionGenerationViewModel.PositionsNumber + 2 : checkPositionGenerationViewModel.PositionsNumber;
				for(i = 0; i < count; i++)
				{
					AddNewPosition(project, designMember, member, checkPositionGenerationViewModel.OnMember, checkPositionGenerationViewModel.IsRelative, start + i * offset);
				}
			}
			else
			{
				double length = CI.Geometry3D.GeomOperation.GetLength(member.Geometry);
				if(checkPositionGenerationViewModel.PositionsDistance == 0.0)
				{
					return;
				}
				double count1 = Math.Ceiling(length / checkPositionGenerationViewModel.PositionsDistance) + 1;
				for(int i1 = 0; i1 < count1; i1++)
				{
					if(!(checkPositionGenerationViewModel.OnEnds || i1 != 0 && i1 != count1 - 1))
					{
						continue;
					}
					// The distance is clamped as a fraction of the length and then scaled back, so
					// with length 10 and distance 3 the slot at 12 becomes 1.2, is clamped to 1
					// and lands at 10.
					double position = Math.Min(Math.Max(i1 * checkPositionGenerationViewModel.PositionsDistance / length, 0), 1) * length;
					AddNewPosition(project, designMember, member, checkPositionGenerationViewModel.OnMember, checkPositionGenerationViewModel.IsRelative, position);
				}
			}
		}
		#endregion Generation

		#region Remove

		/// <summary>
		/// Removes every design-member check position from the check member and returns the removed
		/// positions; an empty list means there was no project, design member or compound check
		/// member to work on.
		/// </summary>
		internal static IList<ICheckPositionOnDesignMember1D> RemoveAllPosition(TendonDesignerProject project, IDesignMember designMember)
		{
			IList<ICheckPositionOnDesignMember1D> rv = new List<ICheckPositionOnDesignMember1D>();
			if(project == null || designMember == null)
			{
				return rv;
			}
			ICheckMember cm = StructureTools.MemberDesignGroupTools.GetCheckMember(project.StructuralModel, designMember);
			if(cm == null)
			{
				return rv;
			}
			ICompoundCheckMember1D cm1D = cm as ICompoundCheckMember1D;
			if(cm1D == null)
			{
				return rv;
			}
			IList<ICheckPositionOnDesignMember1D> positionsToRemove = new List<ICheckPositionOnDesignMember1D>(cm1D.CheckPositions.Count());
			foreach(ICheckPositionOnDesignMember1D position in cm1D.CheckPositions.OfType<ICheckPositionOnDesignMember1D>())
			{
				positionsToRemove.Add(position);
				rv.Add(position);
			}
			// A second pass over a snapshot adds any non-null position that has not already been
			// collected to both lists.
			foreach(ICheckPositionOnDesignMember1D clPosition in cm1D.CheckPositions.OfType<ICheckPositionOnDesignMember1D>().ToList())
			{
				if(clPosition != null)
				{
					if(clPosition != null && !positionsToRemove.Contains(clPosition))
					{
						positionsToRemove.Add(clPosition);
					}
					if(!rv.Contains(clPosition))
					{
						rv.Add(clPosition);
					}
				}
			}

			// Removal walks the separate list rather than CheckPositions itself, so that
			// collection is not changed while it is being enumerated.
			foreach (ICheckPositionOnDesignMember1D position in positionsToRemove)
			{
				cm1D.RemoveCheckPosition(position);
			}

			cm.Modify();
			project.StructuralModel.Commit();
			return rv;
		}

		/// <summary>
		/// Returns false when an argument, the check member or its compound form is missing;
		/// otherwise it removes the position, commits and returns true, whether or not the position
		/// was held.
		/// </summary>
		internal static bool RemovePosition(TendonDesignerProject project, IDesignMember designMember, ICheckPositionOnDesignMember1D position)
		{
			if(project == null || designMember == null)
			{
				return false;
			}
			if(position == null)
			{
				return false;
			}
			ICheckMember cm = StructureTools.MemberDesignGroupTools.GetCheckMember(project.StructuralModel, designMember);
			if(cm == null)
			{
				return false;
			}
			ICompoundCheckMember1D cm1D = cm as ICompoundCheckMember1D;
			if(cm1D == null)
			{
				return false;
			}
			cm1D.RemoveCheckPosition(position);
			cm.Modify();
			project.StructuralModel.Commit();
			return true;
		}

		#endregion Remove

		#region Add

		/// <summary>
		/// Validates the input, builds a new check position, adds it to the compound check member
		/// and returns it; returns null when any check fails or AddCheckPosition refuses the
		/// position, and calls neither Modify nor Commit.
		/// </summary>
		internal static ICheckPositionOnDesignMember1D AddNewPosition(TendonDesignerProject project, IDesignMember designMember, IMember1D member, bool onMember, bool relative, double position)
		{
			if(project == null || designMember == null)
			{
				return null;
			}
			if(onMember && member == null)
			{
				return null;
			}
			// Negative positions are always rejected, and relative ones above 1 are rejected as
			// well; absolute positions have no upper bound here.
			if(position.IsLesser(0))
			{
				return null;
			}
			if(relative && position.IsGreater(1))
			{
				return null;
			}

			ICheckMember cm = StructureTools.MemberDesignGroupTools.GetCheckMember(project.StructuralModel, designMember);
			if(cm == null)
			{
				return null;
			}
			ICompoundCheckMember1D cm1D = cm as ICompoundCheckMember1D;
			if(cm1D == null)
			{
				return null;
			}
			// The mapper relates the given design member to the validator's leading member, so
			// that member-based positions can be expressed on the leading member.
			DesignMemberCheckMemberMapper memberMapping = new DesignMemberCheckMemberMapper(project.StructuralModel, new DesignMemberWrapper(((cm1D).Validator.LeadingMember) as IDesignMember), new DesignMemberWrapper(designMember));
			if(onMember)
			{
				
				// A member position is translated into a member and a position on the leading
				// member; if that mapping fails, nothing is added.
				if(!memberMapping.MemberToLeader(member, position, !position.IsZero(), relative, out IMember1D checkMember, out double checkPosition))
				{
					return null;
				}
				ICheckPositionOnDesignMember1D checkPositionOnDesignMember1D = project.StructuralModel.CheckStructMemberFactory.CreateCheckPositionOnDesignMember1D();
				checkPositionOnDesignMember1D.Member = checkMember;
				checkPositionOnDesignMember1D.OnMember = onMember;
				checkPositionOnDesignMember1D.Relative = relative;
				checkPositionOnDesignMember1D.Position = checkPosition;
				if(cm1D.AddCheckPosition(checkPositionOnDesignMember1D))
				{
					return checkPositionOnDesignMember1D;
				}
			}
			else
			{
				memberMapping.LeaderPosition(position, true, relative);
				ICheckPositionOnDesignMember1D checkPositionOnDesignMember1D = project.StructuralModel.CheckStructMemberFactory.CreateCheckPositionOnDesignMember1D();
				// A design-member position keeps no member and stores the position exactly as
				// given.
				checkPositionOnDesignMember1D.Member = null;
				checkPositionOnDesignMember1D.OnMember = onMember;
				checkPositionOnDesignMember1D.Relative = relative;
				checkPositionOnDesignMember1D.Position = position;
				if(cm1D.AddCheckPosition(checkPositionOnDesignMember1D))
				{
					return checkPositionOnDesignMember1D;
				}
			}
			return null;
		}

		/// <summary>
		/// Orders null first, then by member, then by absolute position along the member.
		/// </summary>
		private static int CompareCheckPosition(ICheckPositionOnDesignMember1D x, ICheckPositionOnDesignMember1D y)
		{
			if(x == null)
			{
				if(y == null)
				{
					return 0;
				}
				return -1;
			}
			if(y == null)
			{
				return 1;
			}
			int memberResult = x.Member.CompareTo(y.Member);
			if(memberResult != 0)
			{
				return memberResult;
			}
			return x.AbsolutePositionOnMember.CompareTo(y.AbsolutePositionOnMember);
		}

		#endregion Add
	}
}
