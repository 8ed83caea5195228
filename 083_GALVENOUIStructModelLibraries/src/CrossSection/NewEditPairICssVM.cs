/*
 * The same pair editor, limited to I-shaped profiles. Only Filter is replaced, so the picker and
 * the header lookup search for CssType.I instead of Pipe. Both constructors pass straight through
 * to the base class.
 */
using SyneLin.MPRL;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel;
using Unity;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
    public class NewEditPairICssVM : NewEditPairCssVM
    {
        public NewEditPairICssVM(IMprlManager mprl, CI.DataModel.IContainerStorage contStorage, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.ILibraryController projLibrary) : base(mprl, contStorage, css, projLibrary)
        {
        }

        [InjectionConstructor]
        public NewEditPairICssVM(IMprlManager mprl) : base(mprl)
        {            
        }

        /// <summary>
        /// A new filter is built on each read, using the same container type as the base but a
        /// different profile type.
        /// </summary>
        protected override IMprlFilter Filter
        {
            get
            {
                MprlFilter filter = new MprlFilter();
                filter.ContainerType = TableContainerType.CrossSection;
                filter.CrossSectionTypeFilter = CssType.I;
                return filter;

            }
        }
    }
}
