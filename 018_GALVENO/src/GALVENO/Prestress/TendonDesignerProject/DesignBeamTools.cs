using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Structure;
using SyneLin.StructModel.Libraries.ConstructionStage;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Mathematics;

namespace GALVENO.Prestress.TendonDesignerProject
{
  [Obsolete]
  public static class DesignBeamTools
  {
    /// <summary>
    /// Sum of member geometry lengths, e.g. members of 3 and 5 give 8; a null beam gives 0.
    /// </summary>
    public static double GetLength(IDesignBeam designBeam)
    {
      if (designBeam != null)
      {
        return designBeam.Members.Sum(c => GeomOperation.GetLength(c.Geometry));
      }
      return 0;
    }

    /// <summary>
    /// Gets the position of the beginning of <paramref name="member"/> on the design beam
    /// </summary>
    /// <param name="designBeam"></param>
    /// <param name="member"></param>
    /// <returns></returns>

    public static double GetBeginPositionOnMember(IDesignBeam designBeam, IMember1D member)
    {
      double length = 0;
      if (designBeam != null && member != null)
      {
        foreach (IMember1D designMember in designBeam.Members)
        {
          if (designMember == member)
          {
            break;
          }
          length = length + GeomOperation.GetLength(designMember.Geometry);
        }
      }
      return length;
    }

    /// <summary>
    /// Gets member for <paramref name="designBeamPosition"/> on design beam
    /// </summary>
    /// <param name="designBeam"> Design beam</param>
    /// <param name="designBeamPosition"> Position on design beam</param>
    /// <param name="member">Member at position <paramref name="designBeamPosition"/></param>
    /// <param name="relPosition">relative position on <paramref name="member"/></param>
    /// <returns></returns>
    public static bool GetMemberOnDesignBeam(IDesignBeam designBeam, double designBeamPosition, out IMember1D member, out double relPosition)
    {
      member = null;
      relPosition = 0;

      if(designBeam == null)
      {
        return false;
      }

      double length = 0;
      for (int i = 0; i < designBeam.Members.Count; i++)
      {
        double memberLen = GeomOperation.GetLength(designBeam.Members[i].Geometry);
        if (memberLen.IsZero(1e-9))
        {
          continue;
        }

        double memberEndPosition = length + memberLen;        

        if (length.IsLesserOrEqual(designBeamPosition, 1e-10)
          && memberEndPosition.IsGreaterOrEqual(designBeamPosition, 1e-10))
        {
          member = designBeam.Members[i];

          // Within the tolerance this can fall slightly below 0 or above 1.
          relPosition = (designBeamPosition - length)/ memberLen;

          return true;
        }

        length = memberEndPosition;
      }


      
      return false;
    }

    /// <summary>
    /// Check that no design beam other than <paramref name="designBeam"/> contains a member from <paramref name="members"/>
    /// </summary>
    public static bool IsDesignMembersUnique(IDesignBeam designBeam, IList<IMember1D> members, IContainerStorage containerStorage)
    {
      IContainer<IDesignBeam> container = containerStorage.GetContainer<IDesignBeam>();

      // The beam itself is excluded by reference, so only other beams sharing a member make the
      // result false.
      foreach (IDesignBeam db in container.GetElements().Values.Where(db => db != designBeam))
      {
        
        if (db.Members.Any(m => members.Contains(m)))
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Gets the StressingBed
    /// </summary>    
    /// <param name="structuralModel">Structural model holding the stressing bed container</param>
    /// <param name="createNew">if true new stressing bed will be created even if another one already exists</param>
    /// <returns>a stressing bed added in the physical model or new StressingBed</returns>
    public static IStressingBed GetStressingBed(IStructuralModel structuralModel, bool createNew)
    {
      var stressingBeds = structuralModel.ContainerStorage.GetContainer<IStressingBed>();

      // Without createNew the first existing bed is reused and left unchanged.
      if (stressingBeds.Any() && !createNew)
      {
        return stressingBeds.First();
      }

      var result = structuralModel.PrestressFactory.CreateStressingBed();
      // Name follows the Id, e.g. Id 3 gives "SB3".
      result.Name = string.Format("SB{0}", result.Id);
      SetStressingBedDefault(result, structuralModel);
      stressingBeds.Refresh(false);
      return result;
    }

    /// <summary>
    /// Gets new StressingBed that can be added to structuralModel
    /// </summary>
    /// <param name="structuralModel">Stressing bed container</param>
    /// <returns>a new stressing bed outside the container</returns>
    public static IStressingBed GetNewStressingBed(IStructuralModel structuralModel, IStressingBed prototype)
    {
      // The bed is not placed in the container; prototype values are copied onto it only when both
      // are non-null.
      var result = structuralModel.PrestressFactory.CreateStressingBedOutsideContainer();
      if (result != null && prototype != null)
      {
        prototype.CopyTo(result);
      }
      return result;
    }

    private static void SetStressingBedDefault(IStressingBed stressingBed, IStructuralModel structuralModel)
    {
      stressingBed.DurationOfKeepingStress = 300;
      stressingBed.DurationOfShortTermRelaxation = 57600;
      stressingBed.StressingProcedure = structuralModel.PrestressFactory.CreateStressingProcedureType(ProcedureType.NoneProcedure);

      // The EC2 variant is tried first; a bed of neither variant gets only the common defaults
      // above. Temperatures pass through CentigradeToSystem, the other values are set as given.
      IStressingBedEc2 eu = stressingBed as IStressingBedEc2;
      if (eu != null)
      {
        eu.DeformationCalculation = true;
        eu.LengthPrestressingUnits = 50;
        eu.NumberOfPrestressingUnits = 1;
        eu.ShorteningStressingBedDueStressingAllPrestressingUnits = 0.001;
        eu.AnchorageSet = 0.002;
        eu.TemperatureCalculation = true;
        eu.TemperatureCoeff = 0.5;
        eu.TemperatureTmax = Conversions.CentigradeToSystem(50);
        eu.TemperatureT0 = Conversions.CentigradeToSystem(20);
        // Only the EC2 variant receives a tendon-releasing default.
        eu.TendonReleasing = TendonReleasing.NoDetailedAssignment;
      }
      else
      {
        IStressingBedSIA sia = stressingBed as IStressingBedSIA;
        if (sia != null)
        {
          sia.DeformationCalculation = true;
          sia.LengthPrestressingUnits = 50;
          sia.NumberOfPrestressingUnits = 1;
          sia.ShorteningStressingBedDueStressingAllPrestressingUnits = 0.001;
          sia.AnchorageSet = 0.002;
          sia.TemperatureCalculation = true;
          sia.TemperatureCoeff = 0.5;
          sia.TemperatureTmax = Conversions.CentigradeToSystem(50);
          sia.TemperatureT0 = Conversions.CentigradeToSystem(20);                  
        }
      }
    }

    
  }
}
