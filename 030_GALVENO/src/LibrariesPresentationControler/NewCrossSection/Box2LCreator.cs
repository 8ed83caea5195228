/*
 * Prepares the creation of a new "2L box" cross-section and exposes an editor view model for it. A
 * default material is picked in this order: the argument passed in, then the first steel material
 * in the project's material container, then a steel material made by a factory chosen by design
 * code. That material and fixed starting arguments go into the cross-section's Create call. The
 * resulting section is then handed to the editor. Initialize must run before Editor returns
 * anything but null.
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
    class Box2LCreator : ICreateCrossSection
    {
        private IMprlManager mprl = null;
        private IContainerStorage contStorage = null;
        private ILibraryController projLibrary = null;

        private IMaterial defaultMat = null;
        private NewEditCssVMBase editorVM = null;

        public Box2LCreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
        }

        /// <summary>
        /// The method returns true on every path. Calling it again rebuilds the section and
        /// replaces the stored editor.
        /// </summary>
        public bool Initialize(CountryCode designCode, IMaterial defaultMaterial = null, Window owner = null)
        {
            if (defaultMaterial == null)
            {
                var mats = contStorage.GetContainer<IMaterial>();

                // Both calls apply the same steel test, so whenever Any succeeds FirstOrDefault
                // finds a match; the result is the first steel entry in container order.
                if (mats.Any(m => m is IMatSteel))
                    defaultMat = mats.FirstOrDefault(m => m is IMatSteel);
                else
                {
                    // Only the CYS and IR branches create a material; for any other code no
                    // factory is used and defaultMat keeps its current value.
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

                    // Only a newly created material is renamed; materials taken from the project
                    // keep their own names. Other codes create none and the material is chosen in
                    // the editor.
                    if (defaultMat != null)
                        defaultMat.Name = "MatSteel 0";
                }

            }
            else
                defaultMat = defaultMaterial;

            // Every new 2L box starts from these same literal arguments and the chosen material.
            var css = CrSecMomentOfInertiaBox2L.Create(mprl, defaultMat, "2L box", Guid.Empty, -1);

            // The editor receives the storage and library controller along with the section, so
            // edits work against the same project containers that were searched above.
            editorVM = new NewEditBox2lcVM(mprl, contStorage, css, projLibrary);

            return true;
        }

        /// <summary>
        /// Returns null before the first Initialize call.
        /// </summary>
        public NewEditCssVMBase Editor
        {
            get { return editorVM; }
        }
    }
}
