/*
 * Builds the general cross-section group node for the new cross-section tree; each of its children
 * carries a GcssCreator limited to one material type. The constructor stores the material filter
 * and then fills the children, so the filter decides what appears: one child when a steel or
 * concrete material is given, two when there is no filter.
 */
using System;
using System.Collections.Generic;

using SyneLin.MPRL;
using CI.DataModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    public class Gcss : CssTypeItem
    {
        /// <summary>
        /// Material that limits which general entries are offered; null means both the steel and
        /// the concrete entry are added.
        /// </summary>
        private IMaterial filter;

        public Gcss(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary, IMaterial filter)

        {

            this.ID = Guid.NewGuid().ToString();
            this.CssType = CssType.GeneralCss;
            this.SubItems = new List<CssTypeItem>();

            // Must be assigned before FillSubIems runs, because that method reads it; SubItems
            // likewise has to exist before it is cleared there.
            this.filter = filter;
            FillSubIems(mprl, contStorage, projLibrary);

        }

        private void FillSubIems(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {

            this.SubItems.Clear();

            // Steel is tested before concrete, so a material implementing both interfaces gets
            // only the steel entry, and a filter that is neither leaves SubItems empty.
            if (filter != null)
            {
                //fiter general models - only one material type could be selected 
                if (filter is IMatSteel)
                {
                    this.SubItems.Add(new CssTypeItem(Guid.NewGuid().ToString(), CssType.General, null,
                                                      new GcssCreator(mprl, contStorage, projLibrary, typeof(IMatSteel))));
                    return;
                }

                if (filter is IMatConcrete)
                {
                    this.SubItems.Add(new CssTypeItem(Guid.NewGuid().ToString(), CssType.General, null,
                                                      new GcssCreator(mprl, contStorage, projLibrary, typeof(IMatConcrete))));
                    return;
                }


            }
            else
            {
                // Without a filter, the steel-limited creator sits under GeneralCss and the
                // concrete-limited one under MassiveGeneral, which the icon converter draws with
                // different images.
                this.SubItems.Add(new CssTypeItem(Guid.NewGuid().ToString(), CssType.GeneralCss, null,
                                                         new GcssCreator(mprl, contStorage, projLibrary, typeof(IMatSteel))));

                this.SubItems.Add(new CssTypeItem(Guid.NewGuid().ToString(), CssType.MassiveGeneral, null,
                                                        new GcssCreator(mprl, contStorage, projLibrary, typeof(IMatConcrete))));
            }


            return;


        }


    }


}
