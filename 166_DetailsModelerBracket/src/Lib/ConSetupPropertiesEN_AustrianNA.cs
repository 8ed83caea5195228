/*
 * Builds setup items for the Austrian national annex variant by overriding two chapter builders of
 * ConSetupPropertiesEN. Each builder appends a title item and then value items to the caller's
 * list. Ids 12 to 16 go to chapter 6 and ids 17 to 19 to chapter J. Numeric values come from the
 * setup when it is an IConcSetupECEN; otherwise fixed fallbacks are used.
 */
using System.Collections.Generic;

using SyneLin.WsLib;
using SyneLin.Common;
using ResultsProvider;
using SyneLin.Services.Concrete.ServiceOne.Details;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;

namespace DetailsModeler.Bracket.Lib
{
    class ConSetupPropertiesEN_AustrianNA : ConSetupPropertiesEN
    {
        public ConSetupPropertiesEN_AustrianNA()
            : base()
        {
        }

        protected override void SetItemsChapter06(ICalculationSetup setup, IList<SetupItem> items)
        {
            // s is shared as the fifth argument of items 13 to 16.
            string s = LocalizationHelper.INSTANCE.STripFinal(1594);

            // A setup that is null or not an IConcSetupECEN gives null here. That selects the
            // fallbacks below: etaPR 1.25, betaPR 0.9 and factor_curve 0.9.
            GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN setupEC = setup as GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN;

            items.Add(new SetupItem(12, SetupItemType.Title, SetupItem.ItemToStr(SetupItem.Items.Bond_assumptions, Expanders.Descript)));

            // Item 13 carries no numeric value or unit, unlike items 14 to 16.
            items.Add(new SetupItem(13, LocalizationHelper.INSTANCE.STripFinal(1604), LocalizationHelper.INSTANCE.STripFinal(1621), ItemToStr(Items.SetupContText, Expanders.Descript), s, LocalizationHelper.INSTANCE.STripFinal(1628), "", LocalizationHelper.INSTANCE.STripFinal(1641)));

            double val = (setupEC == null)?1.25:setupEC.etaPR;
            items.Add(new SetupItem(14, LocalizationHelper.INSTANCE.STripFinal(1668), LocalizationHelper.INSTANCE.STripFinal(1591), ItemToStr(Items.SetupContEtaPR, Expanders.Descript), s, LocalizationHelper.INSTANCE.STripFinal(1685), "", val, Units.Unity));

            val = (setupEC == null) ? 0.9 : setupEC.betaPR;
            items.Add(new SetupItem(15, LocalizationHelper.INSTANCE.STripFinal(1668), LocalizationHelper.INSTANCE.STripFinal(1596), ItemToStr(Items.SetupContbetaPR, Expanders.Descript), s, LocalizationHelper.INSTANCE.STripFinal(1698), "", val, Units.Unity));

            val = (setupEC == null) ? 0.9 : setupEC.factor_curve;
            items.Add(new SetupItem(16, LocalizationHelper.INSTANCE.STripFinal(1668), LocalizationHelper.INSTANCE.STripFinal(1601), ItemToStr(Items.SetupContBondReinforcingSteel, Expanders.Descript), s, LocalizationHelper.INSTANCE.STripFinal(1711), "", val, Units.Unity));
        }


        /// <summary>
        /// Same pattern as chapter 6: with no IConcSetupECEN, ed falls back to 0.4 and hFin to 0.5.
        /// </summary>
        protected override void SetItemsChapterJ(ICalculationSetup setup, IList<SetupItem> items)
        {
            GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN setupEC = setup as GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN;
            items.Add(new SetupItem(17, SetupItemType.Title, SetupItem.ItemToStr(SetupItem.Items.Bracket, Expanders.Descript)));


            double val = (setupEC == null)?0.4:setupEC.ed;
            // Empty strings fill the slots where the chapter 6 items pass description text and s.
            items.Add(new SetupItem(18, LocalizationHelper.INSTANCE.STripFinal(1724), LocalizationHelper.INSTANCE.STripFinal(1591), "", "", "", "", val, Units.Unity));


            val = (setupEC == null) ? 0.5 : setupEC.hFin;
            items.Add(new SetupItem(19, LocalizationHelper.INSTANCE.STripFinal(1737), LocalizationHelper.INSTANCE.STripFinal(1596), "", "", "", "", val, Units.Unity));

        }
    }
}
