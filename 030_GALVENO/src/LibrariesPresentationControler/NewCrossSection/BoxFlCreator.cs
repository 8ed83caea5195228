/*
 * Prepares a new box cross-section made by CrSecMomentOfInertiaBoxPl. Initialize takes the
 * caller's material if one is given, otherwise the first steel material found in the project,
 * otherwise a steel material made by a factory chosen by design code. The section is created from
 * that material and a fixed list of numbers and labels. It is then wrapped in an editor view
 * model. Editor returns that view model once Initialize has run, and null before.
 */
using CI.DataModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using SyneLin.MPRL;
using System.Linq;
using System.Windows;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    class BoxFlCreator : ICreateCrossSection
    {
        private IMprlManager mprl = null;
        private IContainerStorage contStorage = null;
        private ILibraryController projLibrary = null;

        private IMaterial defaultMat = null;
        private NewEditCssVMBase editorVM = null;

        public BoxFlCreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
        }

        /// <summary>
        /// The method returns true on every path. Calling it again builds a new section and
        /// replaces the editor.
        /// </summary>
        public bool Initialize(CountryCode designCode, IMaterial defaultMaterial = null, Window owner = null)
        {
            if (defaultMaterial == null)
            {
                var mats = contStorage.GetContainer<IMaterial>();

                // With the same steel test in both calls, the default is the first steel material
                // in the container's order.
                if (mats.Any(m => m is IMatSteel))
                    defaultMat = mats.FirstOrDefault(m => m is IMatSteel);
                else
                {
                    // Only CYS and IR create a material through a factory; other codes leave
                    // defaultMat unchanged.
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

                    // Renaming applies only to a material created just above.
                    if (defaultMat != null)
                        defaultMat.Name = "MatSteel 0";
                }

            }
            else
                defaultMat = defaultMaterial;

            // This Create call passes alternating numbers and text labels as fixed literals, with
            // no name string or Guid. Every new section of this kind therefore starts identical
            // apart from its material.
            var css = CrSecMomentOfInertiaBoxPl.Create(mprl, defaultMat, 0.3, "t3", 0.2, "t4", 0.15, "t5", 0.15, -1);

            // The editor shares the storage and library references used in the material lookup.
            editorVM = new NewEditBoxplVM(mprl, contStorage, css, projLibrary);

            return true;
        }

        public NewEditCssVMBase Editor
        {
            get { return editorVM; }
        }

    }
}
