/*
 * Builds a rolled cross-section from a profile the user picks in the MPRL viewer, then creates the
 * editor view model for it. The constructor only stores the shared services. Initialize resolves a
 * material in the same order as the pair creators, shows the viewer, and turns the pick into an
 * element and then a section. Editor is set only at the end of a successful Initialize and is null
 * before one.
 */
using System.Linq;
using System.Windows;

using CI.Common;
using CI.DataModel;
using CI.BasicTypes.Geometry2D;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.StructModel.Libraries.CrossSection;


using Presentation2D.TransverseSection;


using SyneLin.MPRL;
using SyneLin.MprlModel;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    internal class RolledSectionCreator : ICreateCrossSection
    {

        private IMprlManager mprl;
        private IContainerStorage contStorage;
        private ILibraryController projLibrary;
        private IMaterial defaultMat;
        private NewEditCssVMBase editorVM;

        public RolledSectionCreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
        }

        #region ICreateCrossSection Members

        /// <summary>
        /// Returns false when the pick yields no element. In that case no cross-section or editor
        /// is built. The owner window is passed on to the viewer dialog.
        /// </summary>
        public bool Initialize(CountryCode designCode, IMaterial defaultMaterial = null, System.Windows.Window owner = null)
        {

            
            if (defaultMaterial == null)
            {
                IContainer<IMaterial> cont = contStorage.GetContainer<IMaterial>();
                if (cont.Any(m => m is IMatSteel))
                {
                    defaultMat = cont.FirstOrDefault(m => m is IMatSteel);
                }
                else
                {
                    IMaterialFactory matFact;
                    switch (designCode)
                    {
                        case CountryCode.USA:
                            matFact = StructModel.Libraries.Standard.AISC360_05.MaterialFactoryAISC360_05.CreateMaterialFactory(null);
                            defaultMat = matFact.GetNewMaterial(0);
                            break;
                        case CountryCode.France:
                            IMaterialFactory matFactCals = MaterialFactoryCALS.CreateMaterialFactory(null);
                            defaultMat = matFactCals.GetNewMaterial(0);
                            break;

                    }

                    if (defaultMat != null)
                        defaultMat.Name = "LibraryDefaultMaterailName";
                }
            }
            else
            {
                defaultMat = defaultMaterial;
            }

            // The default filter is narrowed to the CombinedProfiles tables before the viewer is
            // shown, so the dialog opens on those tables.
            IMprlFilter filter = MprlFilterFactory.CreateDefaultFilter ();
            filter.Tables = TableContainerType.CombinedProfiles;
            MprlViewerDialogManager.ShowDialog(mprl, filter, null, false, owner);
            // The pick is read only after ShowDialog returns, and its header is then resolved to a
            // full element. A null element ends Initialize here and leaves editorVM untouched.
            IMprlElementHeader eh = MprlElementPickResult.PickMprlElement(mprl);
            IMprlElement me = MprlModelElementHelper.GetMprlElement(mprl, eh);
			if (me == null)
				return false;
            CssFactory cf = CssFactoryCreator.CreateCssFactory(null, mprl);

            ICrossSection css = CrossSectionFactory.CreateRolledSection(me, defaultMat, cf);
           
            // Both the element's section geometry and its shear-centre offset output are added as
            // transverse-section geometry before the components are processed.
            css.AddTransverseSectionGeometry (me.SectionGeometry);
            css.AddTransverseSectionGeometry(me.ShearCenterOffsetOutput);

            foreach (ICssComponent component in css.Components())
            {
                // Each component is given the resolved material. That material can be null when
                // the container has no steel and the design code is neither USA nor France.
                component.MakeCcssComponent(defaultMat);
            }

            editorVM = NewCssVMFactory.CreateEditCssVM(mprl, contStorage, css, projLibrary);
            return true;
        }



        public NewEditCssVMBase Editor
        {
            get { return editorVM; }
        }

        #endregion

    }
}
