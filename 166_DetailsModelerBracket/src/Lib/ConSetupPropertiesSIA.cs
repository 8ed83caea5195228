/*
 * Builds the setup items for the SIA concrete settings, reading each value from the setup when it
 * implements IConcSetupSIA and otherwise using fixed defaults. GetItems adds, in order, the
 * structure-calculation coefficients, a grouped calculation block, and the detailing coefficients
 * and limits. With the report flag and an SIA setup, it then appends read-only text rows for the
 * chosen methods and support type, with the code-specific report settings placed between them.
 * GetItemsGeneral returns only those code-specific settings. SetItemsChapterGeneral adds a general
 * chapter and may first change the setup by setting its default rebar.
 */
using GALVENO.Services.Setup.Concrete.SIA;
using SyneLin.Common;
using SyneLin.WsLib;
using PrideZa.Translation;

namespace DetailsModeler.Bracket.Lib
{
    /// <summary>
    /// The settings as defined by the SIA norm 262
    /// </summary>
    internal class ConSetupPropertiesSIA : ConSetupProperties
    {
        /// <summary>
        /// Get the collection of input settings
        /// </summary>
        /// <param name="setup">The information source</param>
        /// <param name="forReport">Report flag</param>
        /// <returns>The collection of input prperties</returns>
        internal override System.Collections.Generic.IList<SetupItem> GetItems(GALVENO.Services.Setup.ICalculationSetup setup, bool forReport)
        {
            // A failed cast gives null, and every value read below is guarded by a null check, so
            // a non-SIA setup still yields a complete list built from defaults.
            IConcSetupSIA codeForm = setup as IConcSetupSIA;

            var items = BaseCodeSetupProperties.GetEmptyItemList();
            string name = string.Empty;
            items.Add(SetupItem.Get(5, SetupItemType.Chapter, MultilanguageTextManager.Get(MultilanguageTextIDs.MultiStructureCalculations)));

            // The nameof calls are resolved at compile time, so they are safe even when codeForm
            // is null. k1 is reused for each later coefficient, so every item takes its value from
            // the assignment just above it.
            double k1 = codeForm == null ? 1.5 : codeForm.KoefPoklesG;
            items.Add(SetupItem.Get(6, "Pokles_uhlu_v_uzlu_spoje",
                MultilanguageTextIDs.MultiReductionOfAngleInJoint,
                labSIA, name, nameof(codeForm.KoefPoklesG), "", k1, TypeUnit.SectKoef, null));

            k1 = codeForm == null ? 1.15 : codeForm.KoefPoklesGB;
            items.Add(SetupItem.Get(7, "Pokles_uhlu_v_uzlu_spoje", MultilanguageTextIDs.MultiReductionOfAngleInCorner,
                labSIA, name, nameof(codeForm.KoefPoklesGB), "", k1, TypeUnit.SectKoef, null));

            items.Add(SetupItem.Get(8, SetupItemType.Chapter, MultilanguageTextManager.Get(MultilanguageTextIDs.MultiCalculationSetup)));
            System.Collections.Generic.List<DataSetupItem> itemsSpecCalculation = new System.Collections.Generic.List<DataSetupItem>();
            // Without an SIA setup, the block is shown as active, with both coefficients equal to
            // 4.
            bool isReinforcedCalcSetupActive = codeForm == null || codeForm.ReinforcedCalcSetup.IsActive;
            k1 = codeForm == null ? 4 : codeForm.ReinforcedCalcSetup.KoefBeforeCracking;
            double k2 = codeForm == null ? 4 : codeForm.ReinforcedCalcSetup.KoefAfterCracking;
            // Ids 9 to 11 share the chapter and group keys, so they form one block: the active
            // flag, then the before-cracking and after-cracking text boxes.
            itemsSpecCalculation.Add(SetupItem.Get(9, MultilanguageTextIDs.MultiCalculationSetup___,
                MultilanguageTextIDs.MultiImportBracketStructure, labEC_none, isReinforcedCalcSetupActive));
            itemsSpecCalculation.Add(SetupItem.Get(10, MultilanguageTextIDs.MultiCalculationSetup___,
                MultilanguageTextIDs.MultiImportBracketStructure,
                textBox(MultilanguageTextIDs.MultiEvaluateBeforeCracking, BaseCodeSetupProperties.EmptyBinding, unitkNm2), k1, TypeUnit.SectKoef, null));
            itemsSpecCalculation.Add(SetupItem.Get(11, MultilanguageTextIDs.MultiCalculationSetup___,
                    MultilanguageTextIDs.MultiImportBracketStructure,
                    textBox(MultilanguageTextIDs.MultiEvaluateAfterCracking, BaseCodeSetupProperties.EmptyBinding, unitkNm2),
                    k2, TypeUnit.SectKoef, null));
            // The grouped block is added as one entry under labSIA, after the chapter header with
            // id 8.
            items.Add(SetupItem.Get(labSIA, name, "", "", itemsSpecCalculation));

            // This chapter header is passed the translated text, like the other headers.
            items.Add(SetupItem.Get(12, SetupItemType.Chapter, MultilanguageTextManager.Get(MultilanguageTextIDs.MultiDetailingSettings)));
            string group = MultilanguageTextIDs.MultiBracketSettings;
            // This item offers a choice whose option set is named after the SaTMethodType enum,
            // and it is bound to the setup's SaTMethodType property.
            items.Add(SetupItem.Get(13, MultilanguageTextIDs.MultiSaTMethod, MultilanguageTextIDs.MultiMaterial,
                labSIA, group, nameof(codeForm.SaTMethodType), string.Empty,
                nameof(SyneLin.Services.Concrete.ServiceOne.Details.SaTMethodType)));

            k1 = codeForm == null ? 1 : codeForm.KoefBracket1;
            items.Add(SetupItem.Get(14, MultilanguageTextIDs.MultiBracketCoefficients, MultilanguageTextIDs.MultiCoefficient1,
                labSIA, group, nameof(codeForm.KoefBracket1), "", k1, TypeUnit.SectKoef, null));

            k1 = codeForm == null ? 0.85 : codeForm.KoefBracket2;
            items.Add(SetupItem.Get(15, MultilanguageTextIDs.MultiBracketCoefficients, MultilanguageTextIDs.MultiCoefficient2,
                labSIA, group, nameof(codeForm.KoefBracket2), "", k1, TypeUnit.SectKoef, null));

            k1 = codeForm == null ? 0.75 : codeForm.KoefBracket3;
            items.Add(SetupItem.Get(16, MultilanguageTextIDs.MultiBracketCoefficients, MultilanguageTextIDs.MultiCoefficient3,
                labSIA, group, nameof(codeForm.KoefBracket3), "", k1, TypeUnit.SectKoef, null));

            // Ids 17 and 18 pass empty strings where ids 14 to 16 pass labSIA, the group and the
            // property name. They therefore carry no such binding, although their values still
            // come from the setup when it is present.
            k1 = codeForm == null ? 0.25 : codeForm.KoefBracket4;
            items.Add(SetupItem.Get(17, MultilanguageTextIDs.MultiBracketLimits1, MultilanguageTextIDs.MultiCoefficient1,
                string.Empty, "", "", "", k1, TypeUnit.SectKoef, null));

            k1 = codeForm == null ? 0.5 : codeForm.KoefBracket5;
            items.Add(SetupItem.Get(18, MultilanguageTextIDs.MultiBracketLimits2, MultilanguageTextIDs.MultiCoefficient2,
                string.Empty, "", "", "", k1, TypeUnit.SectKoef, null));

            // The report rows need codeForm, so they are skipped when the setup is not SIA, even
            // if forReport is set.
            if (forReport && codeForm != null)
            {
                // Any method other than BaseSetting is reported as triangular.
                string saTMethodType = codeForm.SaTMethodType == SyneLin.Services.Concrete.ServiceOne.Details.SaTMethodType.BaseSetting
                    ? MultilanguageTextManager.Get(MultilanguageTextIDs.MultiRectangular)
                    : MultilanguageTextManager.Get(MultilanguageTextIDs.MultiTriangular);
                // Report rows use id 0 and carry translated text as their value instead of a
                // number.
                items.Add(SetupItem.Get(0, string.Empty, MultilanguageTextManager.Get(MultilanguageTextIDs.MultiMaterial), labSIA, string.Empty, string.Empty, string.Empty, saTMethodType));

                string detailingBracketMethodText = MultilanguageTextManager.Get(MultilanguageTextIDs.MultiQuantitativeCalculation);
                // The text defaults to the quantitative wording and changes only for the
                // Calculation and Bending methods. For example, Bending shows the bending text,
                // and any other value keeps the default.
                if (codeForm.DetailingBracketMethod == SyneLin.Services.Concrete.ServiceOne.Details.DetailingBracketMethodType.Calculation)
                {
                    detailingBracketMethodText = MultilanguageTextManager.Get(MultilanguageTextIDs.MultiCalculationCheck);
                }
                else if (codeForm.DetailingBracketMethod == SyneLin.Services.Concrete.ServiceOne.Details.DetailingBracketMethodType.Bending)
                {
                    detailingBracketMethodText = MultilanguageTextManager.Get(MultilanguageTextIDs.MultiBending);
                }

                items.Add(SetupItem.Get(0, string.Empty, MultilanguageTextManager.Get(MultilanguageTextIDs.MultiDetailingMethod),
                    labSIA, string.Empty, string.Empty, string.Empty, detailingBracketMethodText));

                // Called here so that the code-specific report rows appear between the detailing
                // method row and the support row.
                this.SetSpecificSettingForReport(setup, forReport, items);

                // Only Cantilever maps to the cantilever text; every other anchorage type is
                // reported as simply supported.
                string anchorageDetailType = codeForm.AnchorageDetailType == SyneLin.Services.Concrete.ServiceOne.Details.AnchorageDetailType.Cantilever
                    ? MultilanguageTextManager.Get(MultilanguageTextIDs.MultiCantilever)
                    : MultilanguageTextManager.Get(MultilanguageTextIDs.MultiSimplySupported);
                items.Add(SetupItem.Get(0, string.Empty, MultilanguageTextManager.Get(MultilanguageTextIDs.MultiSupport), labSIA, string.Empty, string.Empty, string.Empty, anchorageDetailType));
            }

            return items;
        }

        /// <summary>
        /// Get the collection of general settings.
        /// </summary>
        /// <param name="setup">The information source</param>
        /// <param name="forReport">Report flag</param>
        /// <returns>The collections of input items</returns>
        internal System.Collections.Generic.IList<SetupItem> GetItemsGeneral(GALVENO.Services.Setup.ICalculationSetup setup, bool forReport)
        {
            // Starts from an empty list, so the result holds only what SetSpecificSettingForReport
            // adds.
            var items = BaseCodeSetupProperties.GetEmptyItemList();

            this.SetSpecificSettingForReport(setup, forReport, items);

            return items;
        }

        /// <summary>
        /// Code specific settings
        /// </summary>
        /// <param name="setup">The information source</param>
        /// <param name="forReport">Report flag</param>
        /// <param name="items">The collection of setup items</param>
        private void SetItemsChapterGeneral(GALVENO.Services.Setup.ICalculationSetup setup, bool forReport, System.Collections.Generic.IList<SetupItem> items)
        {
            // The header with id 0 is added whether or not the cast succeeds.
            IConcSetupSIA codeForm = setup as IConcSetupSIA;
            items.Add(SetupItem.Get(0, SetupItemType.Chapter, MultilanguageTextManager.Get(MultilanguageTextIDs.MultiGeneralSettings)));
            if (codeForm != null)
            {
                // This changes the setup object itself, and it happens only for an SIA setup,
                // before the distance item is built.
                codeForm.SetDefaultRebar();
            }

            // The value is the constant 1 with no unit, and it is not read from the setup.
            items.Add(SetupItem.Get(1, string.Empty, MultilanguageTextManager.Get(MultilanguageTextIDs.MultiMinimalDistanceBetweenLoads),
                    labSIA, string.Empty, string.Empty, string.Empty, 1, TypeUnit.none, MultilanguageTextManager.Get(MultilanguageTextIDs.MultiBlockMinimalDistanceDescription)));
        }
    }
}
