/*
 * Sets up the editor for a new free-form concrete cross-section. The constructor only stores the
 * shared services. Initialize must run before Editor is read. It picks a default material, builds
 * a placeholder section from a one-point polygon and wraps it in a general editor view model,
 * which Editor then returns.
 */
using CI.BasicTypes;
using CI.DataModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using SyneLin.MPRL;
using System.Linq;
using System.Windows;
using Point = System.Windows.Point;
using GALVENO.StructModel.Libraries.Material;
using CI.Geometry2D;
using Singletons;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    class MassiveGeneralCreator : ICreateCrossSection
    {
        IMprlManager mprl;
        private IContainerStorage contStorage;
        private ILibraryController projLibrary;
        /// <summary>
        /// This is a field, not a local. With no material passed, no concrete in storage and a code
        /// other than CR2015 or EC2, a later Initialize leaves it holding the material from the
        /// earlier call.
        /// </summary>
        private IMaterial defaultMat;
        NewEditCssVMBase editorVM;

        public MassiveGeneralCreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary=  projLibrary;
        }

        public bool Initialize(CountryCode designCode, IMaterial defaultMaterial = null, Window owner = null)
        {
            if(defaultMaterial == null)
            {
                // Only concrete materials count. When there are several, the first one the storage
                // enumerates becomes the default.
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
                    // Only a freshly built material is renamed. A material taken from the project
                    // or passed in keeps its own name. Other codes build none and the material is
                    // chosen in the editor.
                    if (defaultMat != null)
                        defaultMat.Name = EmbeddedStringTable.ReadString(1648);
                }
            }
            else
                defaultMat = defaultMaterial;


            CssFactory cssFactory = new CssFactory(null, mprl);
            
            // The starting outline is a single point at the origin, since new Point() is (0,0).
            var points = new PolyLine2D();
            points.Add(new Point());
            var regg = RegionFactory2D.Polygone(points);
			var css = cssFactory.CreateConcrete(defaultMat, regg, 0.0, 0.0, 0.0, -1);
            // Of the creators here, only this one sets the section's name itself.
            css.Name = EmbeddedStringTable.ReadString(2621);
            // Editor returns null until this assignment runs.
            editorVM = new NewEditCssVMGeneral(mprl, contStorage, css, projLibrary);
            // Every path returns true.
            return true;
        }

        public NewEditCssVMBase Editor
        {
            get { return editorVM; }
        }
    }
}
