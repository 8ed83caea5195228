using System;
using GALVENO.ConcServicePresentation;
using GALVENO.StructModel.Structure;
using GALVENO.Services.Concrete;
using GALVENO.Services.MemberData.Concrete;

namespace GALVENO.UI.Concrete.ServicePoint
{
  /// <summary>
  /// Due to visibility of buttons
  /// </summary> 
  /// <remarks>
  /// When you go to EC2 (EC3 DK etc.) the buttons are set as not visible but the same view model is used then it calls SetVisibility again
  /// and it return false that there is any change then because in showed windows it refresh only when change is detected!!!
  /// So I need to store this State in comparison class to be sure the view is refreshed!
  /// </remarks>
  public class ViewVisibilityButton
  {
    public ViewVisibilityButton() { }

    /// <summary>
    /// This is a snapshot of button state, compared with the previous one so the view refreshes
    /// only when something differs.
    /// </summary>
    public ViewVisibilityButton(ConcServicePresentStateEnum controlerState, CountryCode code, bool stageCrossSection, bool shortResults, MemberType sectionMemberType, IProjectDataConcrete projectDataConcrete, IConcreteMemberData memberData)
    {
      this.ControlerState = controlerState;
      this.Code = code;
      this.StageCrossSection = stageCrossSection;
      this.ShortResults = shortResults;
      this.SectionMemberType = sectionMemberType;
      this.ProjectDataConcrete = projectDataConcrete;
      this.MemberData = memberData;
    }
    public MemberType SectionMemberType { get; set; }
    public ConcServicePresentStateEnum ControlerState { get; set; }
    public CountryCode Code { get; set; }
    public Boolean StageCrossSection { get; set; }
    public Boolean ShortResults { get; set; }

    public IProjectDataConcrete ProjectDataConcrete { get; set; }
    public IConcreteMemberData MemberData { get; set; }

    // Override the Object.Equals(object o) method:
    public override bool Equals(object obj)
    {
      ViewVisibilityButton view = obj as ViewVisibilityButton;
      if (view == null)
      {
        return false;
      }
      // Only these five value fields take part. ProjectDataConcrete and MemberData are ignored, so
      // snapshots that differ only there compare equal.
      if (this.ControlerState != view.ControlerState || this.Code != view.Code || this.StageCrossSection != view.StageCrossSection
        || this.ShortResults != view.ShortResults || this.SectionMemberType != view.SectionMemberType)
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
      // This XOR covers the same five fields as Equals, so equal snapshots give equal hashes.
      // Collisions are possible, for example when two true flags cancel out.
      return this.ControlerState.GetHashCode() ^ this.Code.GetHashCode() ^ this.StageCrossSection.GetHashCode() ^ this.ShortResults.GetHashCode() ^
     this.SectionMemberType.GetHashCode();
    }
  }
}
