using System.Windows;
using System.Windows.Controls;
using SyneLin.MPRL;
using Unity;
using CI.DataModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using PresentationResources = GALVENO.LibrariesPresentation.Properties.Resources;


namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    /// <summary>
    /// This class represents the wizard for the creation of a new cross-section or material
    /// </summary> 
    public class NewCrossSectionWizard
    {
        IMprlManager mprl;
        IUnityContainer container;
        IContainerStorage contStorage;
        ILibraryController projLibrary;
        CountryCode designCode;
        UserControl firstPage;
        SelectCrossSectionTypeVM firstPageVM;


		#region Constructors

        /// <summary>
        /// Initializes a new instance of the class CrossSectionWizard 
        /// </summary>
        public NewCrossSectionWizard(IMprlManager mprl,
                                     IUnityContainer container,
                                     IContainerStorage contStorage,
                                     ILibraryController projLibrary,
                                     IMaterial defaultMaterial,
                                     IMaterial filter,
                                     CountryCode designCode)
        {
            this.mprl = mprl;
            this.container = container;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
            this.DefaultMaterial = defaultMaterial;
            this.Filter = filter;
            this.designCode = designCode;
        }


		public Window Owner { get; set; }
        #endregion


        #region Public Methods

        #region Properties

        /// <summary>
        /// Gets or sets a value defining the material to use as default
        /// </summary>
        public IMaterial DefaultMaterial { get; set; }


        public IMaterial Filter { get; set; }

        #endregion


        #region StartWizard

        /// <summary>
        /// Runs the wizard
        /// </summary>
        public bool StartWizard()
        {
            // Initialize the wizard page for the selection of the section to create
            firstPage = Utility.CreateSelectCrossSectionTypeView();
            // The same view model instance is read back through firstPage.DataContext when page 1
            // is requested, so both references must stay in step.
            firstPageVM = Utility.CreateSelectCrossSectionTypeVM(mprl, contStorage, projLibrary, Filter);
            //It makes no sense, because view and vm are finally connected to deal with the execution
            //But first there should be an abstraction. Right now all commands are in VM, but deal with the view
            //Therefore weak approach to DataTemplate
            firstPage.DataContext = firstPageVM;

            WizardDlg wizard = Utility.CreateWizardDlg(Utility.GetMainWindow(), WizardDlg.WizardDlgType.OkCancel);
            wizard.ConnectionStorage = contStorage;
            wizard.CssLibrary = projLibrary;
            wizard.ChangePage += new WizardDlg.ChangePageEventHandler(WizardChangePageEvent);
            // Next is bound to the dialog's own paging, so the first page can only advance when
            // the dialog allows it.
            firstPageVM.NextCmd = new RelayCommand(wizard.NextPage, wizard.CanNextPage);

            // Two pages: 0 selects the section type, 1 edits the generated section; a request for
            // page 2 means finishing.
            wizard.NumberOfPages = 2;
            wizard.DialogResourceWizardFirst = 0;
            bool? result = false;

            //To make the wizard dialog modal while running in AutoCAD, it seems we need to give it a non-Null and
            //Non-Hand parent window.  See the discussson at StackOverflow centered on here:
            // http://stackoverflow.com/questions/1600488/general-dialog-window-wont-show-as-modal-when-using-pid-from-c-to-python
            if (this.Owner != null)
            {
                // The owner is set only for the time the dialog is shown and cleared afterwards,
                // so the dialog keeps no reference to the host window.
                wizard.Owner = this.Owner;
                result = wizard.ShowDialog();
                wizard.Owner = null;
            }
            else
                result = wizard.ShowDialog();

            // Unhooking the handler and clearing NextCmd releases the references from the dialog
            // and the command to this wizard, since the same instances may be reused.
            wizard.ChangePage -= new WizardDlg.ChangePageEventHandler(WizardChangePageEvent);
            firstPageVM.NextCmd = null;

            // ShowDialog returns a nullable bool; a null result counts as cancelled.
            if (result == true)
            {
                return true;
            }
            else
                return false;
        }

        #endregion
        #endregion


        #region Private Methods

        private void WizardChangePageEvent(object sender, WizardDlg.ChangePageEventArg e)
        {
            // Going back to page 0 reuses the selection view built in StartWizard, keeping the
            // previous choice.
            if (e.NewPageNumber == 0)
            {
                //Yes, two commands: one for next for the first page; the other for ok for the last pages
                //If next is added in last page or ok in first page, bad
                //If both are added, general wrong
                (sender as WizardDlg).ActualControl = firstPage;
                return;
            }


            if (e.NewPageNumber == 1)
            {
                SelectCrossSectionTypeVM outer = firstPage.DataContext as SelectCrossSectionTypeVM;
                // Without a selected section type the move to page 1 is refused.
                if (outer.CurrentCreator != null)
                {
                    // If the creator fails to set up a section the page change is cancelled and
                    // the dialog stays on the selection page.
                    if (!outer.CurrentCreator.LibraryCreator.Initialize(designCode, DefaultMaterial, (sender as Window)))
                    {
                        e.Cancel = true;
                        return;
                    }

                    // Refresh the Third View (set it was just generated)
                    UserControl thirdView = (UserControl)container.Resolve<Control>(outer.CurrentCreator.LibraryCreator.Editor.GetType().FullName);
                    thirdView.DataContext = outer.CurrentCreator.LibraryCreator.Editor;

                    (sender as WizardDlg).ActualControl = thirdView; //single source
                    return;
                }

                e.Cancel = true;
                return;
            }

            // Page 2 lies beyond the last page, so this request is the finish step; Finish returns
            // true to keep the dialog open.
            if (e.NewPageNumber == 2)
            {
                // Was the section actually generated?
                e.Cancel = Finish();
                return;
            }
        }


        /// <summary>
        /// Returns true to cancel finishing when the edited section is invalid; otherwise registers
        /// the section and returns false.
        /// </summary>
        private bool Finish()
        {
            // Was the section actually generated?
            if (!firstPageVM.CurrentCreator.LibraryCreator.Editor.IsValid)
                return true;

            // Registration goes into the project's storage, so it runs only once the editor
            // reports a valid section.
            CSSFactories.Instance(contStorage, null).Register(firstPageVM.CurrentCreator.LibraryCreator.Editor.VMCss, -1);

            return false;
        }

        #endregion
    }
}
