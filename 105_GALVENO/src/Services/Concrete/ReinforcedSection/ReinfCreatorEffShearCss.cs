/*
 * Holds the editing state for a section's alternative shear data. A derived class's
 * SetReinfSection fills the section, setup, working copy and label texts. GetCloneReinfSection
 * then builds a section copy that carries the edited data, so SetReinfSection has to run first.
 */
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;

namespace GALVENO.Services.Concrete.ReinforcedSection {
  public abstract class ReinfCreatorEffShearCss {
    /// <summary>
    /// NonConformity is not reset here, and CssWidth and CssHeight keep their default of 0.
    /// </summary>
    public ReinfCreatorEffShearCss() {
      ReinfSection = null;
      Setup = null;
      ShearCssData = null;
    }

    public IReinforcedSection ReinfSection { get; protected set; }
    public ICalculationSetup Setup { get; set; }
    public INonConformityInSection NonConformity { get; set; }

    public double CssWidth { get; set; }
    public double CssHeight { get; set; }
    public IAlternativeShearCss ShearCssData { get; set; }

    public string UserValueThetaName { get; set; }
    public string UserValueThetaTooltip { get; set; }

    public abstract bool SetReinfSection(IReinforcedSection reinfSection, ICalculationSetup setup);

    public abstract IReinforcedSection GetCloneReinfSection();
  }
}
