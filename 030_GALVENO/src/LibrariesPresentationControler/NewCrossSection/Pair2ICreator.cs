using System;
using System.Linq;
using SyneLin.MPRL;
using CI.DataModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using PresentationResources = GALVENO.LibrariesPresentation.Properties.Resources;


namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    /// <summary>
    /// Implements a pair of classes necessary for the creation of Euro-shapes I-shaped cross-sections 
    /// </summary>
    class Pair2ICreator : ICreateCrossSection
    {
        IMprlManager mprl;
        IContainerStorage contStorage;
        ILibraryController projLibrary;
        IMaterial defaultMat;
        NewEditCssVMBase editorVM;


        public Pair2ICreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
        }


        /// <summary>
        /// Aks the user and sets up a suitable cross-section for further edition
        /// </summary>
        /// <param name="defaultMaterial">A predefined material; if null the first available steel is used</param>
        public bool Initialize(CountryCode designCode,
                               IMaterial defaultMaterial = null, System.Windows.Window owner = null)
        {
            // Select the material to insert
            if (defaultMaterial == null)
            {
                // Without a given material, the first steel already in the project's storage is
                // preferred over creating a new one.
                var materials = contStorage.GetContainer<IMaterial>();
                if (materials.Any((m) => m is IMatSteel))
                    defaultMat = materials.FirstOrDefault((m) => m is IMatSteel);
                else
                {
                    // Only the CYPRUS and EN design codes supply a fallback steel; for any other
                    // code defaultMat keeps its earlier value, which may be null, and the material
                    // is then chosen in the editor.
                    if (designCode == CountryCode.CYPRUS)
                    {
                        var c = GALVENO.StructModel.Libraries.Material.Factories.CypriotFactory.Instance(null, null);
                        defaultMat = c.Steel(0);
                    }
                    else if (designCode == CountryCode.EN)
                    {
                        var c = GALVENO.StructModel.Libraries.Material.Factories.EuroFactory.Instance(null, null);
                        defaultMat = c.Steel(0);
                    }

                    // A steel created by a factory is renamed with the resource text so it is
                    // labelled as the proposed material.
                    if (defaultMat != null)
                        defaultMat.Name = PresentationResources.PROP_MATERIAL;
                }
            }
            else
            {
                // A supplied material is used as it is, even if it is not steel.
                this.defaultMat = defaultMaterial;
            }


            // The generated I-section starts with an empty Guid and -1, and is not registered
            // here; registration happens when the wizard finishes.
            var css = CSSFactories.Instance(null, this.mprl).StandardISection(
                                    defaultMat, CISCommCounts.Instance(null, null).Section, 0.01,
                                    Guid.Empty, -1);
            // The editor is rebuilt on each call, so returning to page 1 discards earlier edits.
            editorVM = ViewModelFactory.Instance(mprl, contStorage, css, this.projLibrary);
            return true;
        }


        /// <summary>
        /// Gets a reference to the class editing the cross-section
        /// </summary>
        public NewEditCssVMBase Editor
        {
            get { return editorVM; }
        }
    }
}
