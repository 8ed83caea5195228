/*
 * Holds the state of the cross-section type picker: the top-level type items built by WizardData,
 * plus the selected item and sub-item. Choosing an item moves the sub-item selection to that
 * item's first sub-item, or to null when it has none. Both changes raise property-change
 * notifications.
 */
namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
using CI.Common;
    using System.Collections.Generic;

    using CI.Common;

    using CI.DataModel;
    using GALVENO.StructModel.Libraries;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.UI.StructModel.Libraries.CrossSection;

    using SyneLin.MPRL;

    /// <summary>
    /// View model for SelectCrossSectionTypeV.xaml
    /// </summary>
    public class SelectCrossSectionTypeVM : NotifyPropertyChangedImpl
    {
        public SelectCrossSectionTypeVM(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary, IMaterial filter)
        {
            WizardData data = new WizardData();
            this.CssTypeList = data.GenerateWizardData (mprl, contStorage, projLibrary, filter);
            // Assigning through the property, not the field, also selects the first sub-item. The
            // list must hold at least one entry.
            this.SelectedItem = this.CssTypeList[0];
        }

        private CssTypeItem selectedItem;

        public IList<CssTypeItem> CssTypeList { get; set; }

        public CssTypeItem SelectedItem
        {
            get { return this.selectedItem; }
            set
            {
                // The value must be non-null with a SubItems list, since both are read without a
                // check. SelectedSubItem is raised before SelectedItem, and every assignment
                // notifies even when the value is unchanged.
                this.selectedItem = value;
                if (this.selectedItem.SubItems.Count == 0)
                {
                    this.SelectedSubItem = null;
                }
                else
                {
                    this.SelectedSubItem = this.selectedItem.SubItems[0];
                }

                this.RaisePropertyChange(nameof(this.SelectedItem));
            }
        }  

        private CssTypeItem selectedSubItem;

        public CssTypeItem SelectedSubItem
        {
            get { return this.selectedSubItem; }
            set 
            { 
                this.selectedSubItem = value;
                this.RaisePropertyChange(nameof(this.SelectedSubItem));
            }
        }
        
        public System.Windows.Input.ICommand DoubleClickSelectionCommand { get; set; }
    }
}
