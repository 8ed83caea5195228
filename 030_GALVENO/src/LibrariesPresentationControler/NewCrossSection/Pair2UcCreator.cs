/*
 * Builds a new Pair2Uc cross-section and the editor view model that edits it. The constructor only
 * stores the shared MPRL manager, container storage and project library. Editor returns null until
 * Initialize has run. Initialize resolves a default material, creates the section through
 * CrossSectionFactory.CreatePair2Uc with a CssFactory bound to the MPRL manager, and wraps it with
 * NewCssVMFactory.
 */
using System;
using System.Linq;


using CI.Common;
using CI.DataModel;
using CI.BasicTypes.Geometry2D;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Standard.AISC360_05;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.StructModel.Libraries.CrossSection;

using SyneLin.MPRL;
using SyneLin.MprlModel;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    internal class Pair2UcCreator : ICreateCrossSection
    {

        private IMprlManager mprl;
        private IContainerStorage contStorage;
        private ILibraryController projLibrary;
        private IMaterial defaultMat;
        private NewEditCssVMBase editorVM;

        public Pair2UcCreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
        }

        #region ICreateCrossSection Members

        /// <summary>
        /// Material precedence is the passed material, then the first IMatSteel in the project's
        /// material container, then a new material at index 0 from the USA or France factory. The
        /// method always returns true.
        /// </summary>
        public bool Initialize(CountryCode designCode, IMaterial defaultMaterial = null, System.Windows.Window owner = null)
        {

            
            if (defaultMaterial == null)
            {
                IContainer<IMaterial> cont = contStorage.GetContainer<IMaterial>();
                if (cont.Any(m => m is IMatSteel))
                {
                    // The preceding Any guarantees a match, so this yields the first steel
                    // material in container order.
                    defaultMat = cont.FirstOrDefault(m => m is IMatSteel);
                }
                else
                {
                    // Design codes other than USA and France fall through the switch without
                    // assigning a material, which is then chosen in the editor.
                    IMaterialFactory matFact;
                    switch (designCode)
                    {
                        case CountryCode.USA:
                            matFact = MaterialFactoryAISC360_05.CreateMaterialFactory(null);
                            defaultMat = matFact.GetNewMaterial(0);
                            break;
                        case CountryCode.France:
                            IMaterialFactory matFactCals = MaterialFactoryCALS.CreateMaterialFactory(null);
                            defaultMat = matFactCals.GetNewMaterial(0);
                            break;

                    }

                    // The rename touches only a material the factory has just produced, never one
                    // supplied by the caller or found in the container.
                    if (defaultMat != null)
                        defaultMat.Name = "LibraryDefaultMaterailName";
                }

            }
            else
            {
                defaultMat = defaultMaterial;
            }

            // Unlike CreatePair2Lu, this call takes no boolean flags; the name, 0.01 value and
            // empty Guid are the same for every new Pair2Uc.
            ICrossSection css = CrossSectionFactory.CreatePair2Uc(CssFactoryCreator.CreateCssFactory(null, mprl), defaultMat, "CssDefaultName", 0.01,Guid.Empty);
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
