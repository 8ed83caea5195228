/*
 * Supplies the Belgian national-annex variant of the EN setup item list. It overrides only
 * chapters 03 and 06. The GetItems ordering and chapters 02, 08, J and the general chapter are
 * inherited from ConSetupPropertiesEN. Item ids and layout match the base, so only default values
 * and one displayed text differ.
 */
namespace DetailsModeler.Bracket.Lib {
   using GALVENO.Services.Setup;
   using SyneLin.WsLib;
   using System.Collections.Generic;

   /// <summary>
   /// The base GetItems still drives the order, and it calls these overrides in place of the base
   /// chapter methods.
   /// </summary>
   internal class ConSetupPropertiesEN_BelgiumNA : ConSetupPropertiesEN {
      #region Constructors (1)

      public ConSetupPropertiesEN_BelgiumNA() {
      }

      #endregion Constructors

      #region Methods (2)

      // Protected Methods (2) 

      protected override void SetItemsChapter03(ICalculationSetup setup, IList<SetupItem> items) {
         // The section label is the same literal as in the base class, so printed items stay under
         // the same heading.
         string sSectionPrint = "Eurocode 2 EN";
         GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN setupConc2EN = setup as GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN;
         items.Add(new SetupItem(8, SetupItemType.Check, $"{Text.GetTrans(CaptionJ.cl_check)}{Text.GetTrans(CaptionJ.cl_crackingSteelStrength)}"));
         // Differs from the base: without an EN setup the cracking coefficient defaults to 0.85
         // instead of 1.
         double alphaPodl = setupConc2EN == null ? 0.85 : setupConc2EN.CrackingSteelCoeff;
         items.Add(new DataSetupItem(9, Text.GetTrans(CaptionJ.cl_crackingSteelStrengthName), Text.GetTrans(CaptionJ.cl_alphaTCracking), "", sSectionPrint, Text.GetTrans(CaptionJ.cl_Part1), "", alphaPodl, SyneLin.Common.TypeUnit.tu_None, null));
      }
      protected override void SetItemsChapter06(ICalculationSetup setup, IList<SetupItem> items) {
         string sSectionPrint = "Eurocode 2 EN";
         GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN setupConc2EN = setup as GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN;
         items.Add(new SetupItem(12, SetupItemType.Check, $"{Text.GetTrans(CaptionJ.cl_check)}{Text.GetTrans(CaptionJ.cl_armBackgroundReinforcementAreaDetailing)}"));
         // Unlike the base, item 13 shows translated pattern text taken from
         // Text.cl_objSizeFiPatternText instead of the formula caption.
         items.Add(new DataSetupItem(13, Text.GetTrans(CaptionJ.cl_armBackgroundReinforcementAreaDetailingName), Text.GetTrans(CaptionJ.cl_alpha), Text.GetTrans(CaptionJ.cl_synbolEmpty), sSectionPrint, Text.GetTrans(CaptionJ.cl_Part5), "", Text.GetTrans(Text.cl_objSizeFiPatternText)));
         // Items 14 to 16 keep the base defaults of 1, 0.85 and 0.75. They pass string.Empty where
         // the base passes an empty literal, which gives the same value.
         double alphaMin = setupConc2EN == null ? 1 : setupConc2EN.HorizontalRestrained;
         items.Add(new DataSetupItem(14, Text.GetTrans(CaptionJ.cl_horizontallyRestrained), Text.GetTrans(CaptionJ.cl_alphaMin), Text.GetTrans(CaptionJ.cl_synbolEmpty), sSectionPrint, Text.GetTrans(CaptionJ.cl_Part5), string.Empty, alphaMin, SyneLin.Common.TypeUnit.tu_None, null));
         alphaMin = setupConc2EN == null ? 0.85 : setupConc2EN.NonRestrained;
         items.Add(new DataSetupItem(15, Text.GetTrans(CaptionJ.cl_horizontallyRestrained), Text.GetTrans(CaptionJ.cl_alphaMinNon), Text.GetTrans(CaptionJ.cl_synbolEmpty), sSectionPrint, Text.GetTrans(CaptionJ.cl_Part5), string.Empty, alphaMin, SyneLin.Common.TypeUnit.tu_None, null));
         alphaMin = setupConc2EN == null ? 0.75 : setupConc2EN.NonRestrainedAndFreeLegs;
         items.Add(new DataSetupItem(16, Text.GetTrans(CaptionJ.cl_horizontallyRestrained), Text.GetTrans(CaptionJ.cl_alphaMinFreeLeg), Text.GetTrans(CaptionJ.cl_synbolEmpty), sSectionPrint, Text.GetTrans(CaptionJ.cl_Part5), string.Empty, alphaMin, SyneLin.Common.TypeUnit.tu_None, null));
      }
      #endregion Methods
   }
}
