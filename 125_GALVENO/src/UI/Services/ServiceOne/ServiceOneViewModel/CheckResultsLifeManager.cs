namespace GALVENO.UI.Services.ServiceOne.ServiceOneViewModel
{
  using System.Collections.Generic;
  using System.Linq;

  using CI.DataModel;
  using GALVENO.SWCCCheckData;
  using GALVENO.Services.CheckResults;
  using GALVENO.Services.Setup.Steel.ECEN;
  using GALVENO.StructModel;
  using GALVENO.StructModel.Libraries.CrossSection;
  using GALVENO.StructModel.Loading;
  using GALVENO.StructModel.Structure;
  using StructuralModelTools;

  /// <summary>
  /// Class connecting the StructuralModel and CheckResultStorage
  /// </summary>
  public class CheckResultsLifeManager
  {

    /// <summary>
    /// Initializes a new instance of the <see cref="CheckResultsLifeManager" /> class.
    /// </summary>
    public CheckResultsLifeManager()
    {
    }

    /// <summary>
    /// Cross-section has been changed.
    /// </summary>
    /// <param name="storage">. Structural model container storage.</param>
    /// <param name="checkResults">Check result storage.</param>
    /// <param name="ChangedCss">Changed Cross-section.</param>
    public static void CrossSectionChanged(IContainerStorage storage, ICheckResultStorage checkResults, ICrossSection ChangedCss)
    {
      // A cross-section change invalidates results for every member that uses it, so each one goes
      // through the per-member removal.
      var members = StructuralModelQueryTools.GetMembersWithThatCrossSection(ChangedCss, storage);
      foreach (IMember1D member in members)
      {
        Member1DChanged(storage, checkResults, member);
      }
    }

    /// <summary>
    /// Changed the position of member.
    /// </summary>
    /// <param name="storage">. Structural model container storage.</param>
    /// <param name="checkResults">Check result storage.</param>
    /// <param name="member">Member</param>
    public static void Member1DChanged(IContainerStorage storage, ICheckResultStorage checkResults, IMember1D member)
    {
      var results = checkResults.QueryWithElement(member);

      // Results are collected into a list before removal, because removing from the storage while
      // enumerating its query could break the enumeration.
      IList<ICheckResult1DKey> remove = new List<ICheckResult1DKey>();

      foreach (ICheckResult1DKey result in results)
      {
        remove.Add(result);
      }

      foreach (var result in remove)
      {
        checkResults.Remove(result);
      }
    }

    /// <summary>
    /// Result class has been changed.
    /// </summary>
    /// <param name="storage">Container storage.</param>
    /// <param name="checkResults">Check result storage.</param>
    /// <param name="resClass"> Changed Result class.</param>
    public static void ResultClassChanged(IContainerStorage storage, ICheckResultStorage checkResults, IResultClass resClass)
    {
      // Every result computed for this result class is dropped, whatever member it belongs to.
      var results = checkResults.QueryWithLoading(resClass);

      IList<ICheckResult1DKey> remove = new List<ICheckResult1DKey>();

      foreach (ICheckResult1DKey result in results)
      {
        remove.Add(result);
      }

      foreach (var result in remove)
      {
        checkResults.Remove(result);
      }
    }

    /// <summary>
    /// Design data has been changed.
    /// </summary>
    /// <param name="storage">. Structural model container storage.</param>
    /// <param name="checkResults">Check result storage.</param>
    /// <param name="designData">Chhanged design data used in the checked structure.</param>
    public static void DesignDataChanged(IContainerStorage storage, ICheckResultStorage checkResults, IDesignOptionSteelData designData)
    {
      // find the design members with the design data
      foreach (var groupPair in storage.GetContainer<ICheckMember>().GetElements())
      {
        IDesignGroup group = groupPair.Value as IDesignGroup;

        // Only groups whose design option data has the same Id as the changed data are affected;
        // groups without such data are skipped.
        IDesignOptionSteelData designDataLocal = (group as IMemberAttributes).GetAttribute<IDesignOptionSteelData>();
        if (designDataLocal != null && designDataLocal.Id == designData.Id)
        {
          // find the semiSteelMembers in the group
          foreach (IModelItem item in group.GroupMembers)
          {
            if (item is CI.Common.CheckMember.IDesignMember)
            {
              var designMember = item as CI.Common.CheckMember.IDesignMember;

              foreach (IMember1D member in designMember.Members)
              {
                Member1DChanged(storage, checkResults, member);
              }
            }
            else
            {
              // Any group item that is not a design member is treated as a 1D member; an item of
              // another type becomes null here.
              var member = item as IMember1D;
              Member1DChanged(storage, checkResults, member);
            }
          }
        }
      }
    }

    /// <summary>
    /// LTB restraint point has been changed.
    /// </summary>
    /// <param name="storage">. Structural model container storage.</param>
    /// <param name="checkResults">Check result storage.</param>
    /// <param name="ltbRestraint"> Changed LTB restraint point.</param>
    public static void LTBRestraintPointChanged(IContainerStorage storage, ICheckResultStorage checkResults, ILTBRestraintPoint ltbRestraint)
    {
      // go through the members
      var id = ltbRestraint.Point.PolyLine.Id;

      // Members are matched by the Id of their geometry polyline, so every member on the
      // restraint's line loses its results.
      var element = from member in storage.GetContainer<IMember1D>().GetElements() where member.Value.Geometry.Id == id select member.Value;

      foreach (var el in element)
      {
        Member1DChanged(storage, checkResults, el);
      }
    }

    /// <summary>
    /// LTB restraint line has been changed.
    /// </summary>
    /// <param name="storage">. Structural model container storage.</param>
    /// <param name="checkResults">Check result storage.</param>
    /// <param name="ltbRestraint"> Changed LTB restraint line.</param>
    public static void LTBRestraintLineChanged(IContainerStorage storage, ICheckResultStorage checkResults, ILTBRestraintLine ltbRestraint)
    {
      // go through the members
      var id = ltbRestraint.BeginPoint.PolyLine.Id;

      // Only the begin point's polyline is used to find members, so members on the end point's
      // line alone are not matched.
      var element = from member in storage.GetContainer<IMember1D>().GetElements() where member.Value.Geometry.Id == id select member.Value;

      foreach (var el in element)
      {
        Member1DChanged(storage, checkResults, el);
      }
    }

    /// <summary>
    /// Steel setup has been changed.
    /// </summary>
    /// <param name="storage">. Structural model container storage.</param>
    /// <param name="checkResults">Check result storage.</param>
    /// <param name="steelSetupECEN">Setup settings.</param>
    public static void SteelSetupChanged(IContainerStorage storage, ICheckResultStorage checkResults, ISteelSetupECEN steelSetupECEN)
    {
      // some parameters, which influences factors are different now.

      checkResults.Clear();
    }


    /// <summary>
    /// System length has been changed.
    /// </summary>
    /// <param name="storage">. Structural model container storage.</param>
    /// <param name="checkResults">Check result storage.</param>
    /// <param name="systemLength"> changed system length.</param>
    public static void SystemLengthChanged(IContainerStorage storage, ICheckResultStorage checkResults, ISystemLength1D systemLength)
    {
      // Only members listed in the system length lose their results; other members that share
      // geometry are left alone.
      IContainer<IMember1D> members = storage.GetContainer<IMember1D>();

      foreach (var mem in systemLength.Members1D)
      {
        var results = checkResults.QueryWithElement(mem);

        IList<ICheckResult1DKey> remove = new List<ICheckResult1DKey>();

        foreach (ICheckResult1DKey result in results)
        {
          remove.Add(result);
        }

        foreach (var result in remove)
        {
          checkResults.Remove(result);
        }
      }
    }
  }
}
