/*
 * Sets up a new box cross-section built from the section type CrSecMomentOfInertiaBox2UAnd2PL.
 * Initialize chooses a default material: the caller's, or the first stored steel material, or a
 * steel material made by a factory selected by design code. It then creates the section with that
 * material and fixed starting values. Finally it wraps the section in an editor view model, which
 * Editor returns. Until Initialize runs, Editor is null.
 */
using CI.DataModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using SyneLin.MPRL;
using System;
using System.Linq;
using System.Windows;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    class Box2U2PICreator : ICreateCrossSection
    {
        private IMprlManager mprl = null;
        private IContainerStorage contStorage = null;
        private ILibraryController projLibrary = null;

        private IMaterial defaultMat = null;
        private NewEditCssVMBase editorVM = null;

        public Box2U2PICreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
        }

        /// <summary>
        /// The method returns true on every path. Each call replaces the chosen material and the
        /// editor.
        /// </summary>
        public bool Initialize(CountryCode designCode, IMaterial defaultMaterial = null, Window owner = null)
        {
            if (defaultMaterial == null)
            {
                var mats = contStorage.GetContainer<IMaterial>();

                // Any and FirstOrDefault share one steel test, so the first steel material in the
                // container's order is taken.
                if (mats.Any(m => m is IMatSteel))
                    defaultMat = mats.FirstOrDefault(m => m is IMatSteel);
                else
                {
                    // CYS and IR each get their own steel factory. For other codes nothing is
                    // created here and defaultMat keeps its current value.
                    if (designCode == CountryCode.CYS)
                    {
                        var factory = MatSteelEC2Factory.Create(null);
                        defaultMat = factory.CreateDefault(0);
                    }
                    else if (designCode == CountryCode.IR)
                    {
                        var factory = MatSteelIsoFactory.Create(null);
                        defaultMat = factory.CreateDefault(0);
                    }

                    // The renaming sits inside the no-steel branch, so a stored or passed-in
                    // material keeps its own name.
                    if (defaultMat != null)
                        defaultMat.Name = "MatSteel 0";
                }

            }
            else
                defaultMat = defaultMaterial;

            // This Create call takes extra numeric and text arguments besides the material and
            // name. All of them are fixed literals, so every new section of this kind starts from
            // identical values.
            var css = CrSecMomentOfInertiaBox2UAnd2PL.Create(mprl, defaultMat, "2U box", Guid.Empty, 0.1, "Box2mm", 0.05);

            // The editor shares the same storage and library controller, so it sees the same
            // project materials as the lookup above.
            editorVM = new NewEditBox2uand2plVM(mprl, contStorage, css, projLibrary);

            return true;
        }

        public NewEditCssVMBase Editor
        {
            get { return editorVM; }
        }
    }
}
