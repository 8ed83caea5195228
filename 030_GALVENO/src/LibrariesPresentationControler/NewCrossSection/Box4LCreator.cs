/*
 * Prepares a new "4L box" cross-section. Initialize resolves a default material from the argument,
 * then from the first steel material in the project's material container, then from a steel
 * factory picked by design code. It creates the section with that material and fixed literal
 * arguments and wraps it in an editor view model. Editor returns that view model, or null if
 * Initialize has not run yet.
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
    class Box4LCreator : ICreateCrossSection
    {
        private IMprlManager mprl = null;
        private IContainerStorage contStorage = null;
        private ILibraryController projLibrary = null;

        private IMaterial defaultMat = null;
        private NewEditCssVMBase editorVM = null;

        public Box4LCreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
        }

        /// <summary>
        /// The method returns true on every path. Each call replaces the stored material and the
        /// editor.
        /// </summary>
        public bool Initialize(CountryCode designCode, IMaterial defaultMaterial = null, Window owner = null)
        {
            if (defaultMaterial == null)
            {
                var mats = contStorage.GetContainer<IMaterial>();

                // One steel test serves both calls, so the first steel entry in the container's
                // order is taken.
                if (mats.Any(m => m is IMatSteel))
                    defaultMat = mats.FirstOrDefault(m => m is IMatSteel);
                else
                {
                    // A factory is used only for CYS or IR; any other code creates nothing and
                    // keeps defaultMat as it was.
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

                    // Only a freshly made material gets the fixed name; existing materials keep
                    // theirs.
                    if (defaultMat != null)
                        defaultMat.Name = "MatSteel 0";
                }

            }
            else
                defaultMat = defaultMaterial;

            // Fixed literal arguments mean every new 4L box starts from identical values apart
            // from the material.
            var css = CrSecMomentOfInertiaBox4L.Create(mprl, defaultMat, "4L box", Guid.Empty, -1);

            // The editor is built over the same storage and library controller that were searched
            // for materials, so it sees the same project data.
            editorVM = new NewEditBox4lcVM(mprl, contStorage, css, projLibrary);

            return true;
        }

        public NewEditCssVMBase Editor
        {
            get { return editorVM; }
        }
    }
}
