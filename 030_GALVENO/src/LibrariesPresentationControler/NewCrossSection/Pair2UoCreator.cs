/*
 * Builds a new Pair2Uo cross-section together with its editor view model. Construction only stores
 * the MPRL manager, container storage and project library. Editor stays null until Initialize has
 * run. Initialize resolves a material, calls CrossSectionFactory.CreatePair2Uo with a CssFactory
 * bound to the MPRL manager, and hands the section to NewCssVMFactory.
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
    internal class Pair2UoCreator : ICreateCrossSection
    {

        private IMprlManager mprl;
        private IContainerStorage contStorage;
        private ILibraryController projLibrary;
        private IMaterial defaultMat;
        private NewEditCssVMBase editorVM;

        public Pair2UoCreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
        }

        #region ICreateCrossSection Members

        /// <summary>
        /// The material is taken from the argument if given, else from the first IMatSteel in the
        /// project container, else from a code-specific factory. The method returns true on every
        /// path.
        /// </summary>
        public bool Initialize(CountryCode designCode, GALVENO.StructModel.Libraries.Material.IMaterial defaultMaterial = null, System.Windows.Window owner = null)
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
                    // Only USA and France have cases; for any other code nothing assigns
                    // defaultMat here, and the null check below skips the rename.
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

                    if (defaultMat != null)
                        defaultMat.Name = "LibraryDefaultMaterailName";
                }
            }
            else
            {
                defaultMat = defaultMaterial;
            }

            // Every new Pair2Uo starts with the same fixed name, 0.01 value and empty Guid,
            // whichever material was chosen.
            ICrossSection css = CrossSectionFactory.CreatePair2Uo(CssFactoryCreator.CreateCssFactory(null, mprl), defaultMat, "CssDefaultName", 0.01,Guid.Empty);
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
