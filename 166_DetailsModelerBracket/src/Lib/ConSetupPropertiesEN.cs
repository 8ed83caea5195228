/*
 * Builds the list of setup items that describe the EN concrete settings for bracket detailing.
 * GetItems creates one list and runs the chapter methods over it in a fixed order, so items appear
 * in the order the chapters are called. Each chapter casts the setup to IConcSetupECEN and reads
 * its values from it. If the cast fails, the chapter uses literal defaults instead. Chapter
 * methods other than the general one are virtual, so a subclass can replace a single chapter and
 * keep the rest and the ordering. Only the general chapter depends on forReport, which adds text
 * items describing the chosen design methods.
 */
namespace DetailsModeler.Bracket.Lib {
   using GALVENO.Services.Setup;
   using SyneLin.WsLib;
   using System.Collections.Generic;

   /// <summary>
   /// Each chapter appends a check header item and then the data items under it, all tagged with
   /// numeric ids.
   /// </summary>
   internal class ConSetupPropertiesEN : ConSetupProperties {
      #region Constructors (1)

      public ConSetupPropertiesEN() {
      }

      #endregion Constructors

      #region Methods (7)

      /// <summary>
      /// List order follows these calls, not the ids. For example, chapter J (ids 17 to 19) comes
      /// after chapter 08 (ids 20 to 23), and the general items with ids 0 and 1 come last.
      /// </summary>
      internal override IList<SetupItem> GetItems(ICalculationSetup setup, bool forReport) {
         var items = new List<SetupItem>();
         SetItemsChapter02(setup, items);
         SetItemsChapter03(setup, items);
         SetItemsChapter06(setup, items);
         SetItemsChapter08(setup, items);
         SetItemsChapterJ(setup, items);
         SetItemsChapterGeneral(setup, forReport, items);
         return items;
      }
      protected virtual void SetItemsChapter02(ICalculationSetup setup, IList<SetupItem> items) {
         string sSectionPrint = "Eurocode 2 EN";
         // The as cast gives null when setup is null or is not an EN setup, and every value below
         // then falls back to its literal default.
         GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN setupConc2EN = setup as GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN;
         items.Add(new SetupItem(5, SetupItemType.Check, $"{Text.GetTrans(CaptionJ.cl_check)}{Text.GetTrans(CaptionJ.cl_verifyMinConcStrengthBendCracks)}"));
         // With no EN setup, item 6 gets 1.5 and item 7 gets 1.15. The same local is reused for
         // both values.
         double yTMin = setupConc2EN == null ? 1.5 : setupConc2EN.YxMinConc;
         items.Add(new DataSetupItem(6, Text.GetTrans(CaptionJ.cl_verifyMinConcStrengthBendCracksName), Text.GetTrans(CaptionJ.cl_yTMin), "", sSectionPrint, Text.GetTrans(CaptionJ.cl_Part4), "", yTMin, SyneLin.Common.TypeUnit.tu_None, null));
         yTMin = setupConc2EN == null ? 1.15 : setupConc2EN.YvMinConc;
         items.Add(new DataSetupItem(7, Text.GetTrans(CaptionJ.cl_verifyMinConcStrengthBendCracksName), Text.GetTrans(CaptionJ.cl_yMMin), "", sSectionPrint, Text.GetTrans(CaptionJ.cl_Part4), "", yTMin, SyneLin.Common.TypeUnit.tu_None, null));
      }
      protected virtual void SetItemsChapter03(ICalculationSetup setup, IList<SetupItem> items) {
         string sSectionPrint = "Eurocode 2 EN";
         GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN setupConc2EN = setup as GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN;
         items.Add(new SetupItem(8, SetupItemType.Check, $"{Text.GetTrans(CaptionJ.cl_check)}{Text.GetTrans(CaptionJ.cl_crackingSteelStrength)}"));
         // Without an EN setup the coefficient defaults to 1; the Belgian variant uses 0.85 here
         // instead.
         double alphaT = setupConc2EN == null ? 1 : setupConc2EN.CrackingSteelCoeff;
         items.Add(new DataSetupItem(9, Text.GetTrans(CaptionJ.cl_crackingSteelStrengthName), Text.GetTrans(CaptionJ.cl_alphaTCracking), "", sSectionPrint, Text.GetTrans(CaptionJ.cl_Part1), "", alphaT, SyneLin.Common.TypeUnit.tu_None, null));
      }
      protected virtual void SetItemsChapter06(ICalculationSetup setup, IList<SetupItem> items) {
         string sSectionPrint = "Eurocode 2 EN";
         GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN setupConc2EN = setup as GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN;
         items.Add(new SetupItem(12, SetupItemType.Check, $"{Text.GetTrans(CaptionJ.cl_check)}{Text.GetTrans(CaptionJ.cl_armBackgroundReinforcementAreaDetailing)}"));
         // Item 13 carries a translated formula caption as its value rather than a number, so it
         // has no unit argument.
         items.Add(new DataSetupItem(13, Text.GetTrans(CaptionJ.cl_armBackgroundReinforcementAreaDetailingName), Text.GetTrans(CaptionJ.cl_alpha), Text.GetTrans(CaptionJ.cl_synbolEmpty), sSectionPrint, Text.GetTrans(CaptionJ.cl_Part5), "", Text.GetTrans(CaptionJ.Cl_akt6_2_4_Formula36)));
         // Without an EN setup, the three items 14, 15 and 16 get the defaults 1, 0.85 and 0.75.
         double alphaMin = setupConc2EN == null ? 1 : setupConc2EN.HorizontalRestrained;
         items.Add(new DataSetupItem(14, Text.GetTrans(CaptionJ.cl_horizontallyRestrained), Text.GetTrans(CaptionJ.cl_alphaMin), Text.GetTrans(CaptionJ.cl_synbolEmpty), sSectionPrint, Text.GetTrans(CaptionJ.cl_Part5), "", alphaMin, SyneLin.Common.TypeUnit.tu_None, null));
         alphaMin = setupConc2EN == null ? 0.85 : setupConc2EN.NonRestrained;
         items.Add(new DataSetupItem(15, Text.GetTrans(CaptionJ.cl_horizontallyRestrained), Text.GetTrans(CaptionJ.cl_alphaMinNon), Text.GetTrans(CaptionJ.cl_synbolEmpty), sSectionPrint, Text.GetTrans(CaptionJ.cl_Part5), "", alphaMin, SyneLin.Common.TypeUnit.tu_None, null));
         alphaMin = setupConc2EN == null ? 0.75 : setupConc2EN.NonRestrainedAndFreeLegs;
         items.Add(new DataSetupItem(16, Text.GetTrans(CaptionJ.cl_horizontallyRestrained), Text.GetTrans(CaptionJ.cl_alphaMinFreeLeg), Text.GetTrans(CaptionJ.cl_synbolEmpty), sSectionPrint, Text.GetTrans(CaptionJ.cl_Part5), "", alphaMin, SyneLin.Common.TypeUnit.tu_None, null));
      }
      protected virtual void SetItemsChapter08(ICalculationSetup setup, IList<SetupItem> items) {
         string sSectionPrint = "Eurocode 2 EN";
         GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN setupConc2EN = setup as GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN;
         items.Add(new SetupItem(20, SetupItemType.Check, $"{Text.GetTrans(CaptionJ.cl_check)}{Text.GetTrans(CaptionJ.cl_btweenIndividualBarsContinuousProlongedSupport)}"));
         // These locals hold the defaults: normal values on, and the two minimum bar values 4 and
         // 7. They are passed by ref, so GetBendingDiameters can overwrite them, and it runs only
         // when the cast succeeded.
         bool haveNormalValues = true;
         bool forSocket = false;
         double MinBarDistth = 4;
         double MinBarDistTheory = 7;
         if (setupConc2EN != null) {
            setupConc2EN.GetBendingDiameters(ref forSocket, ref haveNormalValues, ref MinBarDistth, ref MinBarDistTheory);
         }
         // Items 21 to 23 are grouped as children of one parent item instead of being added to the
         // list directly.
         var subItems = new List<DataSetupItem>();
         // Item 21 holds a bool flag instead of a numeric value.
         subItems.Add(new DataSetupItem(21, Text.GetTrans(CaptionJ.cl_NormalValues), "", Text.GetTrans(CaptionJ.cl_NA_FR_VA), haveNormalValues));
         subItems.Add(new DataSetupItem(22, Text.GetTrans(CaptionJ.cl_NormalValues), "", Text.Dimensions("φ", Text.GetTrans(CaptionJ.cl_min_Upper), Text.GetTrans(CaptionJ.cl_LetterL_Lower)), MinBarDistth, SyneLin.Common.TypeUnit.tu_None, null));
         subItems.Add(new DataSetupItem(23, Text.GetTrans(CaptionJ.cl_NormalValues), "", Text.Dimensions("φ", Text.GetTrans(CaptionJ.cl_min_Upper), Text.syms("L", "(h, b)")), MinBarDistTheory, SyneLin.Common.TypeUnit.tu_None, null));
         // The parent group item takes no numeric id, and it follows the chapter's check header in
         // the list.
         items.Add(new SetupItem(Text.GetTrans(CaptionJ.cl_NormalValues), sSectionPrint, "", "", subItems));
      }
      protected virtual void SetItemsChapterJ(ICalculationSetup setup, IList<SetupItem> items) {
         GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN setupConc2EN = setup as GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN;
         items.Add(new SetupItem(17, SetupItemType.Check, $"{Text.GetTrans(CaptionJ.cl_check)}{Text.GetTrans(CaptionJ.cl_spliceIndividualBars)}"));
         // Chapter J items pass empty section and part strings, so they carry no Eurocode section
         // reference. Their defaults are 0.25 and 0.5.
         double alphaSR = setupConc2EN == null ? 0.25 : setupConc2EN.SpliceIndivInWall;
         items.Add(new DataSetupItem(18, Text.GetTrans(CaptionJ.cl_individualTransBarsSideTwoThird), Text.GetTrans(CaptionJ.cl_alphaMin), string.Empty, "", "", "", alphaSR, SyneLin.Common.TypeUnit.tu_None, null));
         alphaSR = setupConc2EN == null ? 0.5 : setupConc2EN.SpliceIndivAGT300;
         items.Add(new DataSetupItem(19, Text.GetTrans(CaptionJ.cl_individualTransBarsSideLtOneThird), Text.GetTrans(CaptionJ.cl_alphaMinNon), string.Empty, "", "", "", alphaSR, SyneLin.Common.TypeUnit.tu_None, null));
      }
      protected void SetItemsChapterGeneral(ICalculationSetup setup, bool forReport, IList<SetupItem> items) {
         GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN setupConc2EN = setup as GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN;
         // The general chapter's header uses id 0, and the report-only items below reuse that id.
         items.Add(new SetupItem(0, SetupItemType.Check, $"{Text.GetTrans(CaptionJ.cl_Check)}{Text.GetTrans(CaptionJ.cl_General)}"));
         if (setupConc2EN != null) {
            // This runs only for an EN setup, before the reference-code item is built.
            setupConc2EN.GetDefaultValueFromCode();
         }
         // The reference-code item always has the fixed value 1.0 with tu_NoUnit, and a translated
         // caption is passed as its last argument.
         items.Add(new DataSetupItem(1, string.Empty, Text.GetTrans(CaptionJ.cl_refCodeName), Text.cl_RefCodeSymbol, "", "", "", 1.0, SyneLin.Common.TypeUnit.tu_NoUnit, Text.GetTrans(CaptionJ.cl_refCode)));
         // These three text items are added only for a report, and only when the setup is an EN
         // setup.
         if (forReport && setupConc2EN != null) {
            // SaTTying selects the tying text, and any other SaT method value selects the loads
            // text.
            string sValueFromSaTMethod = setupConc2EN.SaTMethod == SyneLin.Services.Concrete.ServiceOne.Details.SaTMethodType.SaTTying ? Text.GetTrans(CaptionJ.cl_SaT_TyingNameRaportInfo) : Text.GetTrans(CaptionJ.cl_SaT_LoadsNameRaportInfo);
            items.Add(new DataSetupItem(0, "", Text.GetTrans(CaptionJ.cl_saTName), Text.GetTrans(CaptionJ.cl_SaT_TyingSymbolRaportInfo), "", "", "", sValueFromSaTMethod));
            // This text is the fallback when the method is neither ForOptimalBar nor
            // DesignGBarForExtendOfCover.
            string sValueFromDetailingBracket = Text.GetTrans(CaptionJ.cl_detailingDB_DimbDimt);
            if (setupConc2EN.DetailingBracketMethod == SyneLin.Services.Concrete.ServiceOne.Details.DetailingBracketMethodType.ForOptimalBar) {
               sValueFromDetailingBracket = Text.GetTrans(CaptionJ.cl_detailingDB_forOptimalBar);
            }
            else if (setupConc2EN.DetailingBracketMethod == SyneLin.Services.Concrete.ServiceOne.Details.DetailingBracketMethodType.DesignGBarForExtendOfCover) {
               sValueFromDetailingBracket = Text.GetTrans(CaptionJ.cl_detailingDB_designGBarForExtendOfCover);
            }
            items.Add(new DataSetupItem(0, "", Text.GetTrans(CaptionJ.cl_detailingDBName), Text.GetTrans(CaptionJ.cl_DetailingDBSymbol), "", "", "", sValueFromDetailingBracket));
            // NotUse2DDetailModel selects the no-2D-model text, and every other anchorage value
            // selects the 2D-model text.
            string sValueFromAncDetailMethod = setupConc2EN.AnchorageDetail == SyneLin.Services.Concrete.ServiceOne.Details.AnchorageDetailType.NotUse2DDetailModel ? Text.GetTrans(CaptionJ.cl_ancDetailingNoUse2DModel) : Text.GetTrans(CaptionJ.cl_ancDetailingUse2DModel);
            items.Add(new DataSetupItem(0, "", Text.GetTrans(CaptionJ.cl_ancDetailingName), Text.GetTrans(CaptionJ.cl_ancDetailingSymbol), "", "", "", sValueFromAncDetailMethod));
         }
      }
      #endregion Methods
   }
}
