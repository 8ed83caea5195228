/*
 * Keeps the check view's tab control and the view model's CheckType in step in both directions. A
 * change of the selected-check property on the view model selects the matching tab, and a tab
 * picked by the user writes CheckType back. The view model's PropertyChanged handler is attached
 * in the constructor and detached by Dispose. The design owner's item-changed event is attached on
 * Loaded and detached on Unloaded, and bLoaded keeps it to a single subscription.
 */
namespace DRDModeler.DRDPlugIn.View.ACI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    using DRDModeler.DRDPlugIn.Service;

    using SyneLin.DRDesignPresenter;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for DRDCheckViewAci.xaml
    /// </summary>
    public partial class DRDCheckViewACI : UserControl, IDisposable
    {
        TaskCheckVM myVm;
        /// <summary>
        /// True while the handler on DRDesignOwner.OnChangedItemEvent is attached; it stops
        /// repeated Loaded or Unloaded events from adding or removing the handler twice.
        /// </summary>
        bool bLoaded = false;

        public DRDCheckViewACI(TaskCheckVM vm)
        {
            myVm = vm;

            myVm.PropertyChanged += myVm_PropertyChanged;

            // DataContext is assigned before InitializeComponent, so the controls find the view
            // model as they are built.
            this.DataContext = vm;

            InitializeComponent();

            myVm.RaiseQueryContinueDragEvent();
        }

        void myVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == IAppearance.SelectedCheckPropertyName)
            {
                // The crack width and deflection tabs also refresh their inner controls after the
                // switch; a CheckType with no case here throws NotSupportedException.
                switch (myVm.CheckType)
                {
                    case CheckSetupData.TypeTable.Summary:
                        mySummaryTab.IsSelected = true;
                        break;

                    case CheckSetupData.TypeTable.ULS_Stregth:
                        myUlsStrengthTab.IsSelected = true;
                        break;

                    case CheckSetupData.TypeTable.Bond_Model:
                        myBondModelTab.IsSelected = true;
                        break;

                    case CheckSetupData.TypeTable.Crack_Width:
                        myCrackWidthTab.IsSelected = true;
                        crackWidthTabControl.SelectCrackType();
                        break;

                    case CheckSetupData.TypeTable.Stresses:
                        myStressTab.IsSelected = true;
                        break;

                    case CheckSetupData.TypeTable.Deflection:
                        myCheckDeflectionTab.IsSelected = true;
                        checkDeflectionTabControl.SetDeflectionToCbos();
                        break;

                    case CheckSetupData.TypeTable.Auxiliary:
                        myAuxiliaryTab.IsSelected = true;
                        break;

                    default:
                        throw new NotSupportedException();
                }
            }
            else if (e.PropertyName == IAppearance.DRDesignPropertyName)
            {
                // When the design itself changes, only the crack width or deflection tab is
                // refreshed, and only when it is the current check.
                if (myVm.CheckType == CheckSetupData.TypeTable.Crack_Width)
                {
                    crackWidthTabControl.SelectCrackType();
                }
                else if (myVm.CheckType == CheckSetupData.TypeTable.Deflection)
                {
                    checkDeflectionTabControl.SetDeflectionToCbos();
                }
            }
        }

        private void radTabControl_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            RadSelectionChangedEventArgs arg = e;
            // AddedItems must hold at least one item; its first entry is the newly selected tab.
            if ((RadTabItem)arg.AddedItems[0] == mySummaryTab)
            {
                // Summary, ULS strength and bond model become current only when their data exists;
                // otherwise CheckType keeps its old value, although the tab itself stays selected.
                if (myVm.RenderAnalysisSumarryData != null)
                {
                    myVm.CheckType = CheckSetupData.TypeTable.Summary;
                }
            }
            else if ((RadTabItem)arg.AddedItems[0] == myUlsStrengthTab)
            {
                if (myVm.myCheck != null)
                {
                    myVm.CheckType = CheckSetupData.TypeTable.ULS_Stregth;
                }
            }
            else if ((RadTabItem)arg.AddedItems[0] == myBondModelTab)
            {
                if (myVm.BondModel != null)
                {
                    myVm.CheckType = CheckSetupData.TypeTable.Bond_Model;
                }
            }
            else if ((RadTabItem)arg.AddedItems[0] == myCrackWidthTab)
            {
                myVm.CheckType = CheckSetupData.TypeTable.Crack_Width;
            }
            else if ((RadTabItem)arg.AddedItems[0] == myStressTab)
            {
                myVm.CheckType = CheckSetupData.TypeTable.Stresses;
            }
            else if ((RadTabItem)arg.AddedItems[0] == myCheckDeflectionTab)
            {
                myVm.CheckType = CheckSetupData.TypeTable.Deflection;
            }
            else if ((RadTabItem)arg.AddedItems[0] == myAuxiliaryTab)
            {
                myVm.CheckType = CheckSetupData.TypeTable.Auxiliary;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        bool disposed = false;
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Removing the handler stops view model changes from reaching this control
                    // once it is disposed.
                    myVm.PropertyChanged -= myVm_PropertyChanged;
                }
            }
        }

        #endregion IDisposable Members

        private void designViewControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!bLoaded)
            {
                myVm.DRDesignOwner.OnChangedItemEvent += Owner_OnChangedDRDesignItem;
                bLoaded = true;
            }
        }

        private void designViewControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (bLoaded)
            {
                myVm.DRDesignOwner.OnChangedItemEvent -= Owner_OnChangedDRDesignItem;
                bLoaded = false;
            }
        }

        private void Owner_OnChangedDRDesignItem()
        {
            // Every item change in the design owner is passed on to the view model as a selection
            // change.
            myVm.OnSelectionChange();
        }
    }
}
