/*
 * Builds the list of setup items shown for a national-annex variant of the EN concrete settings.
 * GetItems fills one empty list by calling the inherited chapter methods in a fixed order. Only
 * chapter 8 is redefined here: its import flag and two stiffness coefficients start from local
 * defaults. When the setup also implements IConcSetupECEN, those defaults are replaced by the
 * setup's own values.
 */
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using SyneLin.Common;
using SyneLin.WsLib;
using PrideZa.Translation;

namespace DetailsModeler.Bracket.Lib
{
    /// <summary>
    /// National annex of the Netherlands
    /// </summary>
    internal class ConSetupPropertiesEN_DutchNA : ConSetupPropertiesEN
    {
        /// <summary>
        /// The call order sets the display order of the chapters, so chapter 8 comes after chapter
        /// 60 and chapter 1 comes last; only chapter 1 receives the report flag.
        /// </summary>
        internal override System.Collections.Generic.IList<SetupItem> GetItems(ICalculationSetup setup, bool forReport)
        {
            var items = BaseCodeSetupProperties.GetEmptyItemList();
            this.SetItemsCommon(setup, items);
            this.SetItemsChapter04(setup, items);
            this.SetItemsChapter60(setup, items);
            this.SetItemsChapter08(setup, items);
            this.SetItemsChapter09(setup, items);
            this.SetItemsChapter01(setup, forReport, items);

            return items;
        }

        /// <summary>
        /// input sets for chapter 8 - import of the bracket structure and stiffness coefficients before and after cracking.
        /// </summary>
        /// <param name="setup">The input settings</param>
        /// <param name="items">The result collection of setup items</param>
        protected override void SetItemsChapter08(ICalculationSetup setup, System.Collections.Generic.IList<SetupItem> items)
        {
            string name = MultilanguageTextIDs.MultiChapter08;
            IConcSetupECEN codeForm = setup as IConcSetupECEN;

            items.Add(SetupItem.Get(20, SetupItemType.Chapter, MultilanguageTextManager.Get(MultilanguageTextIDs.MultiChapter8Title)));
            // These defaults are used when the setup is not an IConcSetupECEN. The import flag is
            // then on, and the coefficients are 4.0 and 7.
            bool importStructure = true;
            bool isCalculatedBeforeDeformed = false;
            double stiffnessCoefficient1 = 4.0, stiffnessCoeficient2 = 7;
            if (codeForm != null)
            {
                // The values are passed by ref, so whatever GetSetupItems8 writes replaces the
                // defaults before any item is built.
                GetSetupItems8(codeForm, ref isCalculatedBeforeDeformed, ref importStructure, ref stiffnessCoefficient1, ref stiffnessCoeficient2);
            }

            // items
            var itemsSpecChapter8 = new System.Collections.Generic.List<DataSetupItem>();

            // Ids 21 to 23 share the chapter and group keys, so they form one block: the import
            // flag first, then the two coefficient text boxes.
            itemsSpecChapter8.Add(SetupItem.Get(21, MultilanguageTextIDs.MultiChapter08__,
                MultilanguageTextIDs.MultiImportBracketStructure, labEC_none, importStructure));
            itemsSpecChapter8.Add(SetupItem.Get(22, MultilanguageTextIDs.MultiChapter08__,
                MultilanguageTextIDs.MultiImportBracketStructure,
                textBox(MultilanguageTextIDs.MultiConcCoefficient2, BaseCodeSetupProperties.EmptyBinding, unitEndForce), stiffnessCoefficient1, TypeUnit.SectKoef, null));
            itemsSpecChapter8.Add(SetupItem.Get(23, MultilanguageTextIDs.MultiChapter08__,
                MultilanguageTextIDs.MultiImportBracketStructure,
                textBox(MultilanguageTextIDs.MultiConcCoefficient3, BaseCodeSetupProperties.EmptyBinding, unitEndForce), stiffnessCoeficient2, TypeUnit.SectKoef, null));
            // The block is added as a single grouped entry under labEC, after the chapter header
            // with id 20.
            items.Add(SetupItem.Get(labEC, name, "", "", itemsSpecChapter8));
        }
    }
}
