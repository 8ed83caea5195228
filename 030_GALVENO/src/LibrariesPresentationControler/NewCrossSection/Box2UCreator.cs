/*
 * Prepares a new "2U box" cross-section made by CrSecMomentOfInertiaBox2U. Initialize picks the
 * default material in this order: the argument, then the first steel material in the project
 * container, then a steel material created for the CYS or IR design code. It builds the section
 * from that material and fixed starting arguments, then wraps the section in an editor view model.
 * Editor exposes that view model and is null before Initialize.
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
    class Box2UCreator : ICreateCrossSection
    {
        private IMprlManager mprl = null;
        private IContainerStorage contStorage = null;
        private ILibraryController projLibrary = null;

        private IMaterial defaultMat = null;
        private NewEditCssVMBase editorVM = null;

        public Box2UCreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
        }

        /// <summary>
        /// The method returns true on every path. A second call rebuilds everything and drops the
        /// previous editor.
        /// </summary>
        public bool Initialize(CountryCode designCode, IMaterial defaultMaterial = null, Window owner = null)
        {
            if (defaultMaterial == null)
            {
                var mats = contStorage.GetContainer<IMaterial>();

                // Both calls use the same steel test, so the first steel material in container
                // order becomes the default.
                if (mats.Any(m => m is IMatSteel))
                    defaultMat = mats.FirstOrDefault(m => m is IMatSteel);
                else
                {
                    // Only CYS and IR reach a factory; other codes leave defaultMat unchanged.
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

                    // Only a material made just above gets the fixed name; a material taken from
                    // storage or passed in is not renamed.
                    if (defaultMat != null)
                        defaultMat.Name = "MatSteel 0";
                }

            }
            else
                defaultMat = defaultMaterial;

            // The chosen material goes in with fixed literal arguments, so each new section of
            // this kind starts alike.
            var css = CrSecMomentOfInertiaBox2U.Create(mprl, defaultMat, "2U box", Guid.Empty, -1);

            // The storage and library controller passed here are the same ones searched for
            // materials.
            editorVM = new NewEditBox2ucVM(mprl, contStorage, css, projLibrary);

            return true;
        }

        public NewEditCssVMBase Editor
        {
            get { return editorVM; }
        }
    }
}
