using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SIA;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using CI.SceneDrw2D;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
  /// <summary>
  /// Helper class containing data to visualize beam data in graph widgets.
  /// </summary>
  public class BeamDataSIAAdvanced
  {
    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="reinfSection">Reinforced section.</param>
    /// <param name="memberData">Concrete member data.</param>
    /// <param name="designMemberSpanIndex">Design member span.</param>
    /// <param name="setupPresenter">Setup of presentation set.</param>
    /// <param name="rcsModeler">Model to decide functionality.</param>
    public BeamDataSIAAdvanced(
      IReinforcedSection reinfSection, IConcreteMemberDataSIA memberData, int designMemberSpanIndex,
      SetupPresenter setupPresenter, IRcsModeler rcsModeler)
    {
      MemberData = memberData;
      ReinfSection = reinfSection;
      SetupPresenter = setupPresenter;
      // The beam data is taken from the member for the given span; the result is null if it is not
      // SIA beam data.
      BeamData = MemberData.GetBeamData(designMemberSpanIndex, false) as IBeamDataSIA;
      RcsModeler = rcsModeler;
    }

    /// <summary>
    /// Concrete member data.
    /// </summary>
    public IConcreteMemberDataSIA MemberData { get; private set; }

    /// <summary>
    /// Beam data.
    /// </summary>
    public IBeamDataSIA BeamData { get; set; }

    /// <summary>
    /// Reinforced section.
    /// </summary>
    public IReinforcedSection ReinfSection { get; private set; }

    /// <summary>
    /// Setup of presentation.
    /// </summary>
    public SetupPresenter SetupPresenter { get; private set; }

    /// <summary>
    /// Model to decide functionality.
    /// </summary>
    public IRcsModeler RcsModeler { get; private set; }
    #endregion    
  }
}
