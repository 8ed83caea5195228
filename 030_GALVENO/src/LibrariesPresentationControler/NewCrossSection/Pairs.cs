/*
 * Describes the pair group of the new-cross-section type picker. It is a CssTypeItem named from
 * resources with CssType Pair2Uo, holding five sub-items, each with a label string, a CssType and
 * a creator. All the creators share the MPRL manager, container storage and project library given
 * to the constructor. No section is built until a creator's Initialize runs.
 */
using System.Collections.Generic;

using CI.Common;
using CI.DataModel;
using GALVENO.UI.StructModel.Libraries.CrossSection;

using SyneLin.MPRL;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    /// <summary>
    /// Creates a list of the types of pairs that can be created.
    /// </summary>
    public class Pairs : CssTypeItem
    {
        #region Ctor


        public Pairs(IMprlManager mprl, IContainerStorage contStorage, GALVENO.StructModel.Libraries.ILibraryController projLibrary)
        {
            this.Name = Properties.Resources.LibraryPairCssFilter;
            this.CssType = StructModel.Libraries.CrossSection.CssType.Pair2Uo;
            this.SubItems = new List<CssTypeItem>();
            this.FillSubIems(mprl, contStorage, projLibrary);
        }

        private void FillSubIems(IMprlManager mprl, IContainerStorage contStorage, GALVENO.StructModel.Libraries.ILibraryController projLibrary)
        {
            // Clearing first keeps the list at exactly these five entries, in this order, even if
            // it is filled again.
            this.SubItems.Clear();
            SubItems.Add(new CssTypeItem ("Pair2UcButtonTxt", CssType.Pair2Uc, null, new Pair2UcCreator(mprl, contStorage, projLibrary)));
            SubItems.Add(new CssTypeItem("Pair2UoButtonTxt", CssType.Pair2Uo, null, new Pair2UoCreator(mprl, contStorage, projLibrary)));
            SubItems.Add(new CssTypeItem("Pair2LtButtonTxt", CssType.Pair2Lt, null, new Pair2LtCreator(mprl, contStorage, projLibrary)));
            SubItems.Add(new CssTypeItem("Pair2LuButtonTxt", CssType.Pair2Lu, null, new Pair2LuCreator(mprl, contStorage, projLibrary)));
            SubItems.Add(new CssTypeItem("Pair2IButtonTxt", CssType.Pair2I, null, new Pair2ICreator(mprl, contStorage, projLibrary)));
        }

        #endregion

    }
}
