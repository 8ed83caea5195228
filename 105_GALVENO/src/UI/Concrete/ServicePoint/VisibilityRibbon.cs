using System;
using GALVENO.ConcServicePresentation;
using GALVENO.StructModel.Structure;
using GALVENO.Services.Setup;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Concrete.ServicePoint
{
  /// <summary>
  /// Due to visibility of buttons in Ribbon
  /// </summary>     
  /// <remarks>
  /// When you go to EC2 (EC3 DK etc.) the buttons are set as not visible but the same view model is used then it calls SetVisibility again
  /// and it return false that there is any change then because in showed windows it refresh only when change is detected!!!
  /// So I need to store this State in comparison class to be sure the view is refreshed!
  /// </remarks>
  public class VisibilityRibbon
  {
    public VisibilityRibbon() { }
    /// <summary>
    /// This is a snapshot of ribbon state. Its equality with the previous snapshot decides whether
    /// the ribbon refreshes.
    /// </summary>
    public VisibilityRibbon(ConcServicePresentStateEnum controlerState, CountryCode code, TypeOfPresentaionGraphs typeOfPresentaionGraphs,
      bool stageCrossSection, bool slabSection, MemberType sectionMemberType,
      Boolean isThereAnyTendonInCrossSection, Boolean existAccidentalCombi, TypePresentResult typePresentResultCapacity, TypeOfSLSCalculation typeOfSLSCalculation)
    {
      this.ControlerState = controlerState;
      this.Code = code;
      this.PresentaionGraphs = typeOfPresentaionGraphs;
      this.StageCrossSection = stageCrossSection;
      this.SlabSection = slabSection;
      this.SectionMemberType = sectionMemberType;
      this.IsThereAnyTendonInCrossSection = isThereAnyTendonInCrossSection;
      this.ExistAccidentalCombi = existAccidentalCombi;
      this.TypePresentResultCapacity = typePresentResultCapacity;
      this.TypeOfSLSCalculation = typeOfSLSCalculation;
    }

    public TypeOfSLSCalculation TypeOfSLSCalculation { get; set; }
    public TypeOfPresentaionGraphs PresentaionGraphs { get; set; }//Table, Diagram
    /// <summary>
    /// just used to be able to store data of button state in a class to be able override a method Eqals properly!
    /// </summary>
    public ConcServicePresentStateEnum ControlerState { get; set; }
    public CountryCode Code { get; set; }
    public Boolean StageCrossSection { get; set; }
    public Boolean SlabSection { get; set; }
    public MemberType SectionMemberType { get; set; }

    /// <summary>
    /// Do we have tendons?
    /// Visibility of capacity result tables and diagram.
    /// </summary>
    public Boolean IsThereAnyTendonInCrossSection { get; set; }
    public Boolean ExistAccidentalCombi { get; set; }
    public TypePresentResult TypePresentResultCapacity { get; set; }
    public Boolean CapacitySectionResult
    {
      // True only when all results are shown and the section is not a slab. Because it is derived,
      // it is left out of Equals.
      get { return TypePresentResultCapacity == TypePresentResult.AllResults && !SlabSection; }
    }
    // Override the Object.Equals(object o) method:
    public override bool Equals(object obj)
    {
      VisibilityRibbon view = obj as VisibilityRibbon;
      if (view == null)
      {
        return false;
      }
      // All ten stored fields must match. If any one differs, the ribbon is treated as changed and
      // refreshed.
      if (this.ControlerState != view.ControlerState || this.Code != view.Code || this.PresentaionGraphs != view.PresentaionGraphs
        || this.StageCrossSection != view.StageCrossSection || this.SlabSection != view.SlabSection
        || this.SectionMemberType != view.SectionMemberType || this.IsThereAnyTendonInCrossSection != view.IsThereAnyTendonInCrossSection ||
        this.ExistAccidentalCombi != view.ExistAccidentalCombi || this.TypePresentResultCapacity != view.TypePresentResultCapacity || this.TypeOfSLSCalculation != view.TypeOfSLSCalculation)
      {
        return false;
      }
      else
      {
        return true;
      }
    }
    // Override the Object.GetHashCode() method:
    public override int GetHashCode()
    {
      // ExistAccidentalCombi is not hashed. This is still consistent with Equals, since equal
      // snapshots hash equal, but snapshots that differ only there collide.
      return this.ControlerState.GetHashCode() ^ this.Code.GetHashCode() ^ this.PresentaionGraphs.GetHashCode() ^
     this.StageCrossSection.GetHashCode() ^ this.SlabSection.GetHashCode() ^ this.SectionMemberType.GetHashCode() ^ this.IsThereAnyTendonInCrossSection.GetHashCode() ^
     this.TypePresentResultCapacity.GetHashCode() ^ this.TypeOfSLSCalculation.GetHashCode();
    }
  }
}
