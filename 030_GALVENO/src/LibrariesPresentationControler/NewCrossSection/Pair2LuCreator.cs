/*
 * Builds a new Pair2Lu cross-section and the editor view model that edits it. The constructor only
 * stores the MPRL manager, container storage and project library. Initialize must run before
 * Editor is read, since Editor stays null until then. Initialize resolves a material, builds the
 * section through CrossSectionFactory.CreatePair2Lu with a CssFactory bound to the MPRL manager,
 * and passes it to NewCssVMFactory to get the editor.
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
    internal class Pair2LuCreator : ICreateCrossSection
    {

        private IMprlManager mprl;
        private IContainerStorage contStorage;
        private ILibraryController projLibrary;
        private IMaterial defaultMat;
        private NewEditCssVMBase editorVM;

        public Pair2LuCreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
        }

        #region ICreateCrossSection Members

        /// <summary>
        /// The material comes from the first source that yields one: the passed material, else the
        /// first IMatSteel in the project's material container, else a new material at index 0 from
        /// the design code's factory. Always returns true.
        /// </summary>
        public bool Initialize(CountryCode designCode, IMaterial defaultMaterial = null, System.Windows.Window owner = null)
        {


            if (defaultMaterial == null)
            {
                IContainer<IMaterial> cont = contStorage.GetContainer<IMaterial>();
                if (cont.Any(m => m is IMatSteel))
                {
                    // Any has already confirmed a match, so FirstOrDefault here returns the first
                    // steel material in container order, not null.
                    defaultMat = cont.FirstOrDefault(m => m is IMatSteel);
                }
                else
                {
                    // Only USA and France create a material; for any other design code defaultMat
                    // stays unset and the naming line below skips it.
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

                    // Only a factory-made material is renamed; a passed material or one taken from
                    // the container keeps its own name.
                    if (defaultMat != null)
                        defaultMat.Name = "LibraryDefaultMaterailName";
                }
            }
            else
            {
                defaultMat = defaultMaterial;
            }

            // The name, the 0.01 value, both flags and the empty Guid are fixed here, so every new
            // Pair2Lu starts from the same values whatever material was chosen.
            ICrossSection css = CrossSectionFactory.CreatePair2Lu(CssFactoryCreator.CreateCssFactory(null, mprl), defaultMat, "CssDefaultName", 0.01, false, false, Guid.Empty);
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
