/*
 * Prepares the creation of a new "2I box" cross-section. Initialize first settles on a default
 * material: the one the caller passes, else the first steel material in the project's material
 * container, else a new steel material built by a factory picked by design code. It then builds
 * the cross-section with that material and wraps it in an editor view model. Callers read that
 * view model through Editor. Editor stays null until Initialize has run.
 */
using CI.DataModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using SyneLin.MPRL;
using SyneLin.OpenModel;
using System;
using System.Linq;
using System.Windows;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    class Box2ICreator : ICreateCrossSection
    {
        private IMprlManager mprl = null;
        private IContainerStorage contStorage = null;
        private ILibraryController projLibrary = null;

        private IMaterial defaultMat = null;
        private NewEditCssVMBase editorVM = null;

        public Box2ICreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
        }

        /// <summary>
        /// The method returns true on every path. Each call overwrites both the chosen material and
        /// the editor, so an editor from an earlier call is replaced.
        /// </summary>
        public bool Initialize(CountryCode designCode, IMaterial defaultMaterial = null, Window owner = null)
        {
            if (defaultMaterial == null)
            {
                // Any and FirstOrDefault use the same steel test, so the pick is the first steel
                // material in the container's enumeration order, whatever other materials come
                // before it.
                var mats = contStorage.GetContainer<IMaterial>();

                if (mats.Any(m => m is IMatSteel))
                    defaultMat = mats.FirstOrDefault(m => m is IMatSteel);
                else
                {
                    // Only the CYS and IR codes make a fresh material here, each through its own
                    // steel factory; any other code leaves defaultMat untouched.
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

                    // The newly created default gets a fixed name; other codes create none and the
                    // material is chosen in the editor.
                    if (defaultMat != null)
                        defaultMat.Name = "MatSteel 0";
                }
            }
            else
                defaultMat = defaultMaterial;

            // The section starts from the chosen material and fixed literal arguments, so every
            // new 2I box begins with the same values.
            var css = CrSecMomentOfInertiaBox2I.Create(mprl, defaultMat, "2I box", Guid.Empty, -1);

            // The editor gets the same storage and library references that were used for the
            // material lookup, so it works on the same project data.
            editorVM = new NewEditBox2icVM(mprl, contStorage, css, projLibrary);

            return true;
        }

        public NewEditCssVMBase Editor
        {
            get { return editorVM; }
        }

    }
}
