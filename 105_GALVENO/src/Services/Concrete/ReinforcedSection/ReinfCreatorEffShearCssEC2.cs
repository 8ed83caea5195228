/*
 * Prepares EC2 shear data for editing and returns it on a copy of the section. SetReinfSection
 * makes sure the section has an EC2 data attribute, takes a clone of its shear data as the working
 * copy and fills that copy from the setup's values. GetCloneReinfSection later puts the working
 * copy onto a cloned section.
 */
using System;
using CI.DataModel;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.Services.Concrete.ReinforcedSection {
  public class ReinfCreatorEffShearCssEC2 : ReinfCreatorEffShearCss {
    public ReinfCreatorEffShearCssEC2() {
    }

    public override bool SetReinfSection(IReinforcedSection reinfSection, ICalculationSetup setup) {
      // A section without the attribute gets a new one attached, so the section passed in is
      // changed too.
      IReinfSectionDataEc2 reinfData = reinfSection.GetAttribute<IReinfSectionDataEc2>();
      if (reinfData == null) {
        reinfData = new ReinfSectionDataEc2();
        reinfSection.AddAttribute(reinfData);
      }

      ReinfSection = reinfSection;
      Setup = setup;

      ShearCssData = ((ICloneable)reinfData.ShearCssData).Clone() as IAlternativeShearCss;
      // A setup that is not IConcSetupECEN falls back to 0.9, 0.9 and Math.PI / 4.
      double value1 = Setup is IConcSetupECEN ? (Setup as IConcSetupECEN).UserValuesForShear.Value1 : 0.9;
      double value2 = Setup is IConcSetupECEN ? (Setup as IConcSetupECEN).UserValuesForShear.Value2 : 0.9;
      double cotTheta = Setup is IConcSetupECEN ? (Setup as IConcSetupECEN).Theta : Math.PI / 4;
      ReinfCreatorEffShearCssCalc.SetAlternativeShearCssData(reinfSection, ShearCssData, value1, value2, cotTheta);

      // The label joins the resource text and the θ symbol with a space.
      UserValueThetaName = string.Format("{0} {1}", Resources.UserThetaName, "θ");
      UserValueThetaTooltip = Resources.UserThetaTooltip;

      return true;
    }

    public override IReinforcedSection GetCloneReinfSection() {
      // ReinfSection is null until SetReinfSection has run, so calling this first throws.
      var result = ((ICloneable)ReinfSection).Clone() as IReinforcedSection;
      var reinfData = result.GetAttribute<IReinfSectionDataEc2>();
      if (reinfData == null) {
        reinfData = new ReinfSectionDataEc2();
        result.AddAttribute(reinfData);
      }

      // The working object itself is assigned, not a further clone, so later edits to ShearCssData
      // also reach the returned section.
      reinfData.ShearCssData = ShearCssData;
      return result;
    }
  }
}
