/*
 * Creates a general cross-section for the tree entries built by Gcss. Initialize opens the
 * external general cross-section editor with a material filter derived from the stored interface
 * type. It then blocks until the editor's callback delivers a result, names and types the returned
 * section, and wraps it in an edit view model that Editor exposes. Editor is null until Initialize
 * has returned true.
 */
using System;
using System.Linq;
using System.Windows;
using SyneLin.MPRL;
using SyneLin.WsLibCssService;
using Unity;
using CI.DataModel;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.UI.StructModel.Libraries.LibraryUI;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.StructModel.Libraries.CrossSection;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    internal class GcssCreator : ICreateCrossSection

    {
        private IMprlManager mprl;
        private IContainerStorage contStorage;
        private ILibraryController projLibrary;
        private NewEditCssVMBase editorVM;
        /// <summary>
        /// Material interface type that limits the editor: typeof(IMatSteel), typeof(IMatConcrete)
        /// or null.
        /// </summary>
        private Type filter;
        

        public GcssCreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary, Type filter) 
        {

            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
            this.filter = filter;
            
        }


        // First creator must call this method to initialize crossection object!
        public bool Initialize(CountryCode designCode, IMaterial defaultMaterial = null, Window owner = null)
        {
            
            bool isClosed = false;
            ICrossSection css = null;

            // projLibrary must be a LibraryController here; the cast throws for any other
            // ILibraryController implementation.
            var model = ((LibraryController)projLibrary).Resolve<IServiceInputParam>().StructuralModel;

            // Stays Undefined for a null filter or any other type, and GetCssType then turns that
            // into GeneralCss.
            MaterialType matFilter = MaterialType.Undefined;

            if (filter != null)
            {
                if (filter == typeof(IMatConcrete))
                {
                    matFilter = MaterialType.Concrete;
                }
                else if (filter == typeof(IMatSteel))
                {
                    matFilter = MaterialType.Steel;
                }


            }

            // The callback stores the section and sets isClosed; the loop below polls every 100 ms
            // until that has happened, so Initialize does not return before the editor reports
            // back.
            CssWsInvoker.RunGeneralCssEditor(matFilter, model, 
                x =>
                {
                    css = x;
                    isClosed = true;

                }, owner);
            do
            {

                System.Threading.Thread.Sleep(100);

            } while (!isClosed);


            // A null section from the editor counts as no result: Initialize returns false and
            // Editor stays null.
            if (css == null)
            {
                return false;
            }

            // The pre-increment adds one to the current count, so with three cross-sections
            // already in the model the new one is named Cs4.
            var ct = model.GetContainer<ICrossSection>().Count();
            css.Name = string.Concat("Cs", ++ct);  // Just to fill something

            css.CssType = GetCssType(matFilter);

            //create editor
            editorVM = new NewEditCssVM(((LibraryController)projLibrary), mprl, css);
           
            return true;
        }

        // general model
        private CrossSectionType GetCssType(MaterialType matFilter)
        {
            // Steel maps to GeneralSteel, concrete to GeneralConcrete, and Undefined or anything
            // else to GeneralCss.
            switch (matFilter)
            {

                case MaterialType.Concrete:
                    return CrossSectionType.GeneralConcrete;
                case MaterialType.Steel:
                    return CrossSectionType.GeneralSteel;
                default:
                    return CrossSectionType.GeneralCss;

            }

        }

        public NewEditCssVMBase Editor
        {
            get
            {
                return  editorVM;
            }
        }




    }
}
