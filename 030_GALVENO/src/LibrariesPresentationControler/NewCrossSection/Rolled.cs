/*
 * Describes the rolled-section group of the type picker. It is a CssTypeItem of CssType RolledCss
 * with a single sub-item, labelled with the same resource text as the group, whose
 * RolledSectionCreator builds the section.
 */
using System.Collections.Generic;

using CI.Common;
using CI.DataModel;
using GALVENO.UI.StructModel.Libraries.CrossSection;

using SyneLin.MPRL;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    /// <summary>
    /// Creates a list of the types of rolled css that can be created.
    /// </summary>
    public class Rolled : CssTypeItem
    {
        #region Ctor

        public Rolled(IMprlManager mprl, IContainerStorage contStorage, GALVENO.StructModel.Libraries.ILibraryController projLibrary)
        {
            this.Name = Properties.Resources.RolledCssButtonTxt;
            this.CssType = StructModel.Libraries.CrossSection.CssType.RolledCss;
            this.SubItems = new List<CssTypeItem>();
            this.FillSubIems(mprl, contStorage, projLibrary);
        }

        #endregion
               
        private void FillSubIems(IMprlManager mprl, IContainerStorage contStorage, GALVENO.StructModel.Libraries.ILibraryController projLibrary)
        {
            // Clearing first keeps the list at its single entry on a repeated fill.
            this.SubItems.Clear();
            SubItems.Add(new CssTypeItem(Properties.Resources.RolledCssButtonTxt, CssType.RolledCss, null, new RolledSectionCreator(mprl, contStorage, projLibrary)));
        }

    }
}
