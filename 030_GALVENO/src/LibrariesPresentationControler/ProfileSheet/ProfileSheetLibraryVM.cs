/*
 * View model for a library of profile sheets kept in a container storage. LibraryList is rebuilt
 * from the storage's IProfileSheet container on every read, pairing each sheet with its Title.
 * NewCommand resolves an IMprlManager from Unity, registers a filter context for Brazil and
 * launches it. If the user confirms, it adds either a blank sheet or the picked element's sheet to
 * the container, then selects it and raises a LibraryList change so bound views read the list
 * again. EditCommand only turns EnableEdit on, and DeleteCommand's can-execute check returns
 * false.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CI.Common;
using CI.DataModel;
using CI.DataModel.Scene;
using GALVENO.MPRL;
using GALVENO.StructModel.StructuralElements;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Common.WpfHelper;
using Prism.Commands;
using Unity;

namespace GALVENO.LibrariesPresentationControler.ProfileSheet
{
    public class ProfileSheetLibraryVM : NotifyPropertyChangedImpl
    {
        /// <summary>
        /// The storage and Unity container are kept as given; a null storage makes any LibraryList
        /// read throw when GetList dereferences it.
        /// </summary>
        public ProfileSheetLibraryVM(IProfileSheet selectedItem, IContainerStorage containerStorage, IUnityContainer container)
        {
            SelectedItem = selectedItem;
            ContainerStorage = containerStorage;
            unityContainer = container;

            NewCommand = new DelegateCommand<object>(NewProfileSheet, CanNewProfileSheet);
            EditCommand = new DelegateCommand<object>(EditProfileSheet, CanEditProfileSheet);
            DeleteCommand = new DelegateCommand<object>(DeleteProfileSheet, CanDeleteProfileSheet);
        }

        #region COMMANDS

        public DelegateCommand<object> NewCommand { get; set; }
        public DelegateCommand<object> EditCommand { get; set; }
        public DelegateCommand<object> DeleteCommand { get; set; }
        #endregion

        #region PROPERTIES

        /// <summary>
        /// Each get returns a new list from GetList, so views pick up additions only when a
        /// LibraryList change is raised and they read it again.
        /// </summary>
        public IList<KeyValuePair<IProfileSheet, string>> LibraryList { get { return GetList(); } }
        
        private IProfileSheet selectedItem;
        public IProfileSheet SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; OnPropertyChanged("SelectedItem"); }
        }

        private bool enableEdit;
        public bool EnableEdit
        {
            get { return enableEdit; }
            set { enableEdit = value; OnPropertyChanged("EnableEdit"); }
        }

        private IContainerStorage ContainerStorage { get; set; }
        private IUnityContainer unityContainer;
        #endregion

        /// <summary>
        /// Key is the sheet and value its Title, in container order; for sheets titled A and B the
        /// result is [(sheetA, "A"), (sheetB, "B")]. An empty container gives an empty list.
        /// </summary>
        private IList<KeyValuePair<IProfileSheet, string>> GetList()
        {
            IList<KeyValuePair<IProfileSheet, string>> profileSheetList = new List<KeyValuePair<IProfileSheet, string>>();
            foreach (IProfileSheet item in this.ContainerStorage.GetContainer<IProfileSheet>())
            {
                KeyValuePair<IProfileSheet, string> prI = new KeyValuePair<IProfileSheet, string>(item, item.Title);
                profileSheetList.Add(prI);
            }

            return profileSheetList;
        }

        /// <summary>
        /// Acts only when the command parameter is null; any other parameter leaves the method
        /// without doing anything.
        /// </summary>
        private void NewProfileSheet(object obj)
        {
            if (obj == null)
            {
                IMprlManager mprlManager = unityContainer.Resolve<IMprlManager>();
                // The filter is registered before Launch is set to true, and MprlElement is read
                // only afterwards; when it is null nothing is added.
                AddMPRLProfileSheetFilter(mprlManager);
                mprlManager.Launch = true;
                IMprlElement mprlElement = mprlManager.MprlElement;
                if (mprlElement != null)
                {
                    MessageBoxResult result = MessageBox.Show("Deseja adicionar o Dimensioner selecionado ao container de Dimensioners atual?", "Pergunta", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        // With no EntityClass, a blank sheet titled "Nova Seção" is added; the
                        // answer to the next prompt is never read, so the blank sheet is added
                        // whichever button is pressed.
                        if (mprlElement.EntityClass == null)
                        {
                            MessageBoxResult resultSecaoTransversal = MessageBox.Show("O elemento selecionado não possui dados de Seção Transversal. Deseja entrar com estes dados manualmente agora?");
                            IContainer<IProfileSheet> container = this.ContainerStorage.GetContainer<IProfileSheet>();
                            GALVENO.StructModel.Structure.ProfileSheet profileSheetNew = new GALVENO.StructModel.Structure.ProfileSheet();
                            profileSheetNew.Title = "Nova Seção";
                            container.AddItem(profileSheetNew);
                            container.AutoPersist = false;
                            IList<KeyValuePair<IProfileSheet, string>> libraryList2 = this.LibraryList;
                            
                            // Bound views call GetList again on this notification, and the new
                            // sheet is in the list before SelectedItem is set to it.
                            OnPropertyChanged("LibraryList");
                            // The new sheet becomes the selection.
                            this.SelectedItem = profileSheetNew;
                        }
                        else
                        {
                            IContainer<IProfileSheet> container = this.ContainerStorage.GetContainer<IProfileSheet>();
                            // The cast gives null when EntityClass is not an IProfileSheet, and
                            // then nothing is added.
                            IProfileSheet profileSheet = mprlElement.EntityClass as IProfileSheet;
                            // EntityClass is not null here, so a null result means it is not an
                            // IProfileSheet; the method then returns before touching the
                            // container.
                            if (profileSheet == null)
                                return;
                            int count = container.AddItem(profileSheet);
                            container.AutoPersist = false;
                            IList<KeyValuePair<IProfileSheet, string>> libraryList2 = this.LibraryList;
                            if (mprlElement.EntityClass != null)
                            {
                                this.SelectedItem = mprlElement.EntityClass as IProfileSheet;
                            }
                            OnPropertyChanged("LibraryList");
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Throws ArgumentNullException when StandardCategories is null, before any context is
        /// made; otherwise it creates a context for CountryCode.BR and adds it to the same Filters.
        /// It runs on every New, so each run registers one more context.
        /// </summary>
        private void AddMPRLProfileSheetFilter(IMprlManager mprlManager)
        {
            _ = mprlManager.StandardCategories ?? throw new ArgumentNullException("mprlManager.StandardCategories");
            IFilterContext filterContext = mprlManager
                .StandardCategories.Filters
                .CreateFilterContext(CountryCode.BR, null);
            mprlManager.StandardCategories.Filters.AddFilterContext(filterContext);
        }

        private bool CanNewProfileSheet(object arg)
        {
            return true;
        }

        /// <summary>
        /// Only sets EnableEdit, which raises its change notification; nothing else about the sheet
        /// changes here.
        /// </summary>
        private void EditProfileSheet(object obj)
        {
            this.EnableEdit = true;
        }

        private bool CanEditProfileSheet(object arg)
        {
            return true;
        }

        private void DeleteProfileSheet(object obj)
        {
            
        }

        /// <summary>
        /// With false returned, command sources bound to DeleteCommand, such as buttons, stay
        /// disabled.
        /// </summary>
        private bool CanDeleteProfileSheet(object arg)
        {
            return false;
        }
    }
}
