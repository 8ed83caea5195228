/*
 * Prepares SIA shear data for editing and returns it on a copy of the section. The steps match the
 * EC2 creator, but this class reads the SIA data attribute and the IConcSetupSIA values. The angle
 * value comes from Alpha, and the label uses the α symbol.
 */
using System;

using CI.DataModel;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete;
using GALVENO.Services.Setup.Concrete.SIA;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.Services.Concrete.ReinforcedSection {
  public class ReinfCreatorEffShearCssSIA : ReinfCreatorEffShearCss {
    public ReinfCreatorEffShearCssSIA() {
    }

    public override bool SetReinfSection(IReinforcedSection reinfSection, ICalculationSetup setup) {
      // A new SIA attribute is attached to the given section when it has none, so that section is
      // changed as well.
      IReinfSectionDataSIA reinfData = reinfSection.GetAttribute<IReinfSectionDataSIA>();
      if (reinfData == null) {
        reinfData = new ReinfSectionDataSIA();
        reinfSection.AddAttribute(reinfData);
      }

      ReinfSection = reinfSection;
      Setup = setup;

      // The working copy comes from the attribute's shear data through ICloneable; a clone that is
      // not IAlternativeShearCss leaves ShearCssData null.
      ShearCssData = ((ICloneable)reinfData.ShearCssData).Clone() as IAlternativeShearCss;
      // Any other setup type falls back to 0.9, 0.9 and Math.PI / 4.
      double value1 = Setup is IConcSetupSIA ? (Setup as IConcSetupSIA).UserValuesForShear.Value1 : 0.9;
      double value2 = Setup is IConcSetupSIA ? (Setup as IConcSetupSIA).UserValuesForShear.Value2 : 0.9;
      double cotAlpha = Setup is IConcSetupSIA ? (Setup as IConcSetupSIA).Alpha : Math.PI / 4;
      ReinfCreatorEffShearCssCalc.SetAlternativeShearCssData(reinfSection, ShearCssData, value1, value2, cotAlpha);

      UserValueThetaName = string.Format("{0} {1}", Resources.UserThetaName, "α");
      UserValueThetaTooltip = Resources.UserThetaTooltip;

      return true;
    }

    public override IReinforcedSection GetCloneReinfSection() {
      // This needs SetReinfSection to have set ReinfSection first.
      var result = ((ICloneable)ReinfSection).Clone() as IReinforcedSection;
      var reinfData = result.GetAttribute<IReinfSectionDataSIA>();
      if (reinfData == null) {
        reinfData = new ReinfSectionDataSIA();
        result.AddAttribute(reinfData);
      }

      // The working object is shared with the returned section, not copied.
      reinfData.ShearCssData = ShearCssData;
      return result;
    }
  }
}
