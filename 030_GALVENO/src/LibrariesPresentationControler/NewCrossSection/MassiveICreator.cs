/*
 * Sets up the editor for a new concrete cross-section that starts from six fixed numeric values
 * and a default material. The constructor only keeps the services. Initialize chooses the
 * material: the caller's, else the first concrete in project storage, else a factory-built one for
 * CR2015 or EC2. It then builds the section through CssFactory and hands it, with the same
 * services, to NewEditCssVMI, which Editor exposes from then on.
 */
using CI.DataModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using SyneLin.MPRL;
using System.Linq;
using System.Windows;
using GALVENO.StructModel.Libraries.Material;
using Singletons;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    class MassiveICreator : ICreateCrossSection
    {
        private IMprlManager mprl;
        /// <summary>
        /// This is a field, not a local. With no material passed, none in storage and another code,
        /// it keeps an earlier call's value, which is null on the first call.
        /// </summary>
        private IMaterial defaultMat;
        NewEditCssVMBase editorVM;
        private IContainerStorage contStorage;
        private ILibraryController projLibrary;

        public MassiveICreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
        }

        public bool Initialize(CountryCode designCode, IMaterial defaultMaterial = null, Window owner = null)
        {
            if (defaultMaterial == null)
            {
                // OfType skips materials of any other kind in storage.
                var container = contStorage.GetContainer<IMaterial>().OfType<IMatConcrete>();
                if (container.Any())
                    defaultMat = container.First();
                else
                {
                    if (designCode == CountryCode.CR2015)
                    {
                        IMaterialFactory mf = new MaterialFactoryCR(null);
                        defaultMat = mf.CreateMat(0);
                    }
                    else if (designCode == CountryCode.EC2)
                    {
                        IMaterialFactory mf = new MatFactory(null);
                        defaultMat = mf.CreateMat(0);
                    }
                    // Only a newly built material is renamed. Materials from the project or from
                    // the caller keep their names. Other codes build none and the material is
                    // chosen in the editor.
                    if (defaultMat != null)
                        defaultMat.Name = EmbeddedStringTable.ReadString(1648);
                }
            }
            else
                defaultMat = defaultMaterial;

            CssFactory cssFactory = new CssFactory(null, mprl);
            // The values are the same on every call, so each new section opens with identical
            // starting geometry.
            var css = cssFactory.CreateConcrete(0.5, 0.3, 0.3, 0.1, 0.1, 0.1, defaultMat, -1);
            editorVM = new NewEditCssVMI(mprl,contStorage,css, projLibrary);

            return true;
        }

        public NewEditCssVMBase Editor
        {
            get { return editorVM; }
        }
    }
}
