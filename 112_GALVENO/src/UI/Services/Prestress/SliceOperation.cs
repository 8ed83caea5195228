 /*
  * Generates, adds and removes check positions along a design beam, keeping two lists in step: the
  * slice positions on the beam and the check positions held by its check member.
  * GenerateCheckPosition creates the check member when needed, computes fractions either along
  * each member or along the whole beam, and sends every candidate through AddNewPosition.
  * AddNewPosition validates the fraction, skips duplicates, creates both records and commits the
  * container storage. RemoveAllPosition and RemovePosition detach check positions from the check
  * member, delete them from their storage container and drop the matching slice positions.
  */
 using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using CI.SceneDraw3D;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Structure;
using GALVENO.Prestress.TendonDesignerProject;

using Loc = CI.LibrariesPresentation.Support.Localization;

namespace GALVENO.UI.Services.Prestress
{
  [Obsolete]
  internal class SliceOperation
  {
    /// <summary>
    /// constructor
    /// </summary>
    public SliceOperation()
    {
    }
    /// <summary>
    /// Generates the check positions on the design beam.
    /// </summary>
    /// <param name="project">The project.</param>
    /// <param name="designBeam">The designBeam.</param>
    /// <param name="SliceGenerationViewModel">The slice generation view model.</param>
    /// <param name="onMembers">if set to <c>true</c> [on members].</param>
    /// <returns></returns>
    internal static IList<ICheckDesignBeamPosition> GenerateCheckPosition(TendonDesignerProject project, IDesignBeam designBeam, SliceGenerationViewModel SliceGenerationViewModel, bool onMembers)
    {
      IList<ICheckDesignBeamPosition> result = new List<ICheckDesignBeamPosition>();
      // A null beam yields an empty list and leaves storage untouched.
      if (designBeam == null)
      {
        return result;
      }
      // The check member is created lazily, here and again in AddNewPosition, and Modify marks the
      // beam as changed after it is attached.
      if (designBeam.CheckMember == null)
      {
        designBeam.CheckMember = project.TendonDesignerClassFactory.CreateCheckBesignBeam();
        designBeam.Modify();
      }
      if (onMembers)
      {
        foreach (IMember1D member in designBeam.Members)
        {
          GeneratePositionsOnMember(project, designBeam, member, SliceGenerationViewModel);
        }
      }
      else
      {
        GeneratePositionsOnDesignBeam(project, designBeam, SliceGenerationViewModel);
      }
      designBeam.CheckMember.Modify();
      project.ContainerStorage.Commit();
      // The returned copy holds every check position on the beam, including ones that existed
      // before this call, not only the new ones.
      return designBeam.CheckMember.CheckPositions.ToList();
    }

    private static void GeneratePositionsOnDesignBeam(TendonDesignerProject project, IDesignBeam designBeam, SliceGenerationViewModel sliceGenerationViewModel)
    {
      if (project == null || designBeam == null)
      {
        return;
      }
      double length = DesignBeamTools.GetLength(designBeam);

      if (sliceGenerationViewModel.IsRelative)
      {
        // PositionsNumber interior points split the range into equal parts. Example: 3 points give
        // step 0.25; with OnEnds the loop runs 5 times at 0, 0.25, 0.5, 0.75 and 1.0, without it 3
        // times at 0.25, 0.5 and 0.75.
        double step = 1.0 / (sliceGenerationViewModel.PositionsNumber + 1);
        double initialStep = sliceGenerationViewModel.OnEnds ? 0.0 : step;
        int counts = sliceGenerationViewModel.OnEnds ? sliceGenerationViewModel.PositionsNumber + 2 : sliceGenerationViewModel.PositionsNumber;
        for (int i = 0; i < counts; i++)
        {
          // The fraction is scaled to a distance along the whole beam, then resolved to the member
          // covering it and a fraction on that member; a distance that resolves to no member is
          // skipped.
          double absPos = length * (initialStep + i * step);
          double relativePosition = 0.0;
          IMember1D max = null;
          if (!DesignBeamTools.GetMemberOnDesignBeam(designBeam, absPos, out max, out relativePosition))
          {
            continue;
          }
          // A null result means the fraction was out of range or already present, so the flags are
          // set on new positions only.
          ISlicePosition slicePosition = AddNewPosition(project, designBeam, max, relativePosition);
          if (slicePosition != null)
          {
            slicePosition.OnMember = sliceGenerationViewModel.OnMember;
            slicePosition.Relative = sliceGenerationViewModel.IsRelative;
          }
        }
      }
      else
      {
        // The final index reaches or passes the beam end and is clamped back to it. Example:
        // length 10 and distance 3 give count 5, at 0, 3, 6, 9 and 10. A PositionsDistance of zero
        // generates no positions.
        if (sliceGenerationViewModel.PositionsDistance == 0.0)
        {
          return;
        }
        // Example without clamping: length 9 and distance 3 give Ceiling(3) + 1 = 4 indices, at 0,
        // 3, 6 and 9.
        double count = Math.Ceiling(length / sliceGenerationViewModel.PositionsDistance) + 1;
        for (int i = 0; i < count; i++)
        {
          // Without OnEnds only the first and last index are dropped; the last one is either the
          // clamped end or an exact multiple of the distance.
          if (!sliceGenerationViewModel.OnEnds && (i == 0 || i == (count - 1.0)))
          {
            continue;
          }
          double absPos = i * sliceGenerationViewModel.PositionsDistance;
          absPos = Math.Max(absPos, 0.0);
          absPos = Math.Min(absPos, length);

          double relativePosition = 0.0;
          IMember1D max = null;
          if (!DesignBeamTools.GetMemberOnDesignBeam(designBeam, absPos, out max, out relativePosition))
          {
            continue;
          }

          ISlicePosition slicePosition = AddNewPosition(project, designBeam, max, relativePosition);
          if (slicePosition != null)
          {
            // These flags overwrite the Relative value of true that AddNewPosition assigns, so in
            // this absolute branch Relative ends up false while Position still holds a fraction of
            // the member.
            slicePosition.OnMember = sliceGenerationViewModel.OnMember;
            slicePosition.Relative = sliceGenerationViewModel.IsRelative;
          }
        }
      }
    }

    private static void GeneratePositionsOnMember(TendonDesignerProject project, IDesignBeam designBeam, IMember1D member, SliceGenerationViewModel sliceGenerationViewModel)
    {
      if (project == null || member == null)
      {
        return;
      }
      if (sliceGenerationViewModel.IsRelative)
      {
        // Same spacing as on the whole beam, but the fraction goes straight to AddNewPosition as a
        // position on this member, so each member receives its own full set.
        double step = 1.0 / (sliceGenerationViewModel.PositionsNumber + 1);
        double initialStep = sliceGenerationViewModel.OnEnds ? 0.0 : step;
        int counts = sliceGenerationViewModel.OnEnds ? sliceGenerationViewModel.PositionsNumber + 2 : sliceGenerationViewModel.PositionsNumber;
        for (int i = 0; i < counts; i++)
        {
          ISlicePosition slicePosition = AddNewPosition(project, designBeam, member, initialStep + i * step);
          if (slicePosition != null)
          {
            slicePosition.OnMember = sliceGenerationViewModel.OnMember;
            slicePosition.Relative = sliceGenerationViewModel.IsRelative;
          }
        }
      }
      else
      {
        // The length of this member only, so distances restart at the start of each member.
        double length = GeomOperation.GetLength(member.Geometry);
        if (sliceGenerationViewModel.PositionsDistance == 0.0)
        {
          return;
        }
        double count = Math.Ceiling(length / sliceGenerationViewModel.PositionsDistance) + 1;
        for (int i = 0; i < count; i++)
        {
          if (!sliceGenerationViewModel.OnEnds && (i == 0 || i == count - 1.0))
          {
            continue;
          }
          // The distance becomes a fraction of the member, clamped to [0, 1]. Example: length 10
          // and distance 4 give count 4 and fractions 0, 0.4, 0.8 and 1.2, the last clamped to
          // 1.0.
          double position = (i * sliceGenerationViewModel.PositionsDistance) / length;

          position = Math.Max(position, 0.0);
          position = Math.Min(position, 1.0);

          ISlicePosition slicePosition = AddNewPosition(project, designBeam, member, position);
          if (slicePosition != null)
          {
            slicePosition.OnMember = sliceGenerationViewModel.OnMember;
            slicePosition.Relative = sliceGenerationViewModel.IsRelative;
          }
        }
      }
    }

    internal static IList<ISlicePosition> RemoveAllPosition(TendonDesignerProject project, IDesignBeam designBeam)
    {
      IList<ISlicePosition> removedItems = new List<ISlicePosition>();
      if (project == null || designBeam == null)
      {
        return removedItems;
      }
      if (designBeam.CheckMember == null)
      {
        return removedItems;
      }

      // Check positions are gathered into a separate list first and removed afterwards, because
      // removing them inside these loops would change the sequences being enumerated.
      IList<ICheckDesignBeamPosition> itemsToRemove = new List<ICheckDesignBeamPosition>(designBeam.CheckMember.CheckPositions.Count());
      foreach (ICheckDesignBeamPosition sp in designBeam.CheckMember.CheckPositions)
      {
        itemsToRemove.Add(sp);
        // The returned list holds slice positions, reached here through each check position's
        // Position.
        removedItems.Add(sp.Position);
      }

      // Slice positions whose check position is not held by the check member are still collected;
      // the Contains tests keep both lists free of duplicates.
      foreach (ISlicePosition sp in designBeam.CheckPositions.ToList())
      {
        if (sp != null)
        {
          if (sp.CheckPositon != null)
          {
            if (!itemsToRemove.Contains(sp.CheckPositon))
            {
              itemsToRemove.Add(sp.CheckPositon);
            }
          }


          if (!removedItems.Contains(sp))
          {
            removedItems.Add(sp);
          }
        }
      }

      // Each check position is detached from the check member's list and then deleted from its
      // storage container, before a single Commit at the end.
      foreach (ICheckDesignBeamPosition sp in itemsToRemove)
      {
        designBeam.CheckMember.RemoveCheckPosition(sp);
      }

      var container = project.ContainerStorage.GetContainer<ICheckDesignBeamPosition>();
      foreach (ICheckDesignBeamPosition sp in itemsToRemove)
      {
        container.Remove(sp);
      }
      designBeam.CheckMember.Modify();
      // The beam's slice list is cleared in one step after its check positions are gone.
      designBeam.CheckPositions.Clear();
      project.ContainerStorage.Commit();

      // With no check member the returned list is empty; otherwise it holds every slice position
      // removed.
      return removedItems;
    }

    internal static bool RemovePosition(TendonDesignerProject project, IDesignBeam designBeam, ISlicePosition position)
    {
      if (project == null || designBeam == null)
      {
        return false;
      }
      if (designBeam.CheckMember == null)
      {
        return false;
      }
      if (position == null)
      {
        return false;
      }
      // Returns false only for null input or a missing check member; a position with no linked
      // check position returns true although nothing is removed.
      ICheckDesignBeamPosition sp = position.CheckPositon;
      if (sp != null)
      {
        designBeam.CheckMember.RemoveCheckPosition(sp);
        project.ContainerStorage.GetContainer<ICheckDesignBeamPosition>().Remove(sp);
        designBeam.CheckMember.Modify();
        // The slice position is removed from the beam through sp.Position, the back link of the
        // check position.
        designBeam.CheckPositions.Remove(sp.Position);
        project.ContainerStorage.Commit();
      }

      return true;
    }

    internal static ISlicePosition AddNewPosition(TendonDesignerProject project, IDesignBeam designBeam, IMember1D member, double relPosition)
    {
      if (project == null || designBeam == null)
      {
        return null;
      }
      if (member == null)
      {
        return null;
      }

      // The fraction must lie in [0, 1] within a tolerance of 1E-10: -5E-11 passes unchanged,
      // while -1E-9 returns null.
      if (GALVENO.Extension.IsLesser(relPosition, 0.0, 1E-10) || GALVENO.Extension.IsGreater(relPosition, 1.0, 1E-10))
      {
        return null;
      }
      if (designBeam.CheckMember == null)
      {
        designBeam.CheckMember = project.TendonDesignerClassFactory.CreateCheckBesignBeam();
        designBeam.Modify();
      }
      // All four fields are set before the duplicate test, which reads AbsolutePositionOnMember
      // from this new instance.
      ISlicePosition sp = project.TendonDesignerClassFactory.CreateSlicePosition();
      sp.DesignBeam = designBeam;
      sp.Member = member;
      sp.Relative = true;
      sp.Position = relPosition;

      var positions = designBeam.CheckPositions;
      // A position on the same member within 1E-10 of an existing one counts as a duplicate: the
      // new instance is dropped and null returned, with nothing committed.
      if (positions.FirstOrDefault(c => c.Member == sp.Member && GALVENO.Extension.IsEqual(c.AbsolutePositionOnMember, sp.AbsolutePositionOnMember, 1E-10)) == null)
      {
        // Each accepted position gets its check position, is attached to both the check member and
        // the beam, and is committed at once, so every added position triggers its own commit.
        ICheckDesignBeamPosition csp = project.TendonDesignerClassFactory.CreateCheckBesignBeamPosition(sp);
        designBeam.CheckMember.AddCheckPosition(csp);
        designBeam.CheckMember.Modify();
        designBeam.CheckPositions.Add(sp);
        project.ContainerStorage.Commit();
        return sp;
      }
      return null;
    }

    /// <summary>
    /// Compares the slice position.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <returns></returns>
    private static int CompareSlicePosition(ISlicePosition x, ISlicePosition y)
    {
      // Null entries sort before any position; all others order by member first and then by
      // absolute position on that member.
      if (x == null)
      {
        if (y == null)
        {
          return 0;
        }
        return -1;
      }
      if (y == null)
      {
        return 1;
      }
      int retcode = x.Member.CompareTo(y.Member);
      if (retcode != 0)
      {
        return retcode;
      }

      return x.AbsolutePositionOnMember.CompareTo(y.AbsolutePositionOnMember);
    }
  }
}
