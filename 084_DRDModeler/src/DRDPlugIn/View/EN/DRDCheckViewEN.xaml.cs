/*
 * Hosts the tabbed check-result view for one TaskCheckVM and keeps the selected tab and the view
 * model's check type matched in both directions. When a property change passes one of the two
 * checks against OutlineTree values, myVm_PropertyChanged reads the current type through
 * ProcessProvider and selects the matching tab. When the user changes tabs,
 * radTabControl_SelectionChanged writes that tab's type back through StoreQueueResourceContext.
 * Loaded and Unloaded pass Owner_OnChangedDRDesignItem to a pair of helpers, guarded by bLoaded,
 * and that callback hands myVm to GroupEditorPcitureEditor.
 */
using DRDModeler.ComplexPlugInRDesign;
using DRDModeler.ViewModel.Bonds;
using DRDModeler.ViewModel.DialogManagement;
using SyneLin.Controls;
using SyneLin.WsBase.Windows;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn.View.EN
{
    /// <summary>
    /// Interaction logic for DRDCheckViewEN.xaml
    /// </summary>
    public partial class DRDCheckViewEN : UserControl, IDisposable
    {
        /// <summary>
        /// View model given to the constructor and never reassigned afterwards; every handler below
        /// reads or writes through it.
        /// </summary>
        private TaskCheckVM myVm = null;
        /// <summary>
        /// True between a handled Loaded and the next Unloaded, so the callback is handed over once
        /// per load even if Loaded fires again, and the Unloaded call runs only after a matching
        /// Loaded.
        /// </summary>
        bool bLoaded = false;

        public DRDCheckViewEN(TaskCheckVM vm)
        {
            myVm = vm;
            // Dispose(bool) later passes this same myVm_PropertyChanged handler, with myVm, to
            // MenuItemManagerPcitureEditor.
            QueueManagerPcitureEditor.QuotePlugin(myVm, myVm_PropertyChanged);
            ControlService.SelectDisk(this, vm);
            NetworkTypePcitureEditor.QuotePlugin(this);
            LineSitePcitureEditor.QuotePlugin(myVm);
        }

        void myVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Two property checks are handled. This first branch reselects the outer tab for the
            // current type. The else-if branch only refreshes the inner tab control, and only for
            // the two types that have one.
            if (RegistrySet.QuotePlugin(PaneType.QuotePlugin(e), OutlineTree.QuotePlugin(69709)))
            {
                switch (ProcessProvider.QuotePlugin(myVm))
                {
                    case CheckSetupData.TypeTable.Unknown:
                        RegistryDictionaryPcitureEditor.QuotePlugin(mySummaryTab, true);
                        break;
                    case CheckSetupData.TypeTable.StrengthCheck:
                        RegistryDictionaryPcitureEditor.QuotePlugin(myUlsStrengthTab, true);
                        break;
                    case CheckSetupData.TypeTable.BondCheck:
                        RegistryDictionaryPcitureEditor.QuotePlugin(myBondModelTab, true);
                        break;
                    case CheckSetupData.TypeTable.Deflection:
                        RegistryDictionaryPcitureEditor.QuotePlugin(myDeflectionTab, true);
                        break;
                    // CrackWidth and CheckDeflection have nested tab controls, so these cases also
                    // pass the inner control to a helper; the inner control is handled first for
                    // CrackWidth and after the outer tab for CheckDeflection.
                    case CheckSetupData.TypeTable.CrackWidth:
                        QueueTreePcitureEditor.SelectDisk(crackWidthTabControl);
                        RegistryDictionaryPcitureEditor.QuotePlugin(myCrackWidthTab, true);
                        break;
                    case CheckSetupData.TypeTable.StressLimitation:
                        RegistryDictionaryPcitureEditor.QuotePlugin(myStressTab, true);
                        break;
                    case CheckSetupData.TypeTable.CheckDeflection:
                        RegistryDictionaryPcitureEditor.QuotePlugin(myCheckDeflectionTab, true);
                        AssemblyEditorPcitureEditor.SelectDisk(checkDeflectionTabControl);
                        break;
                    case CheckSetupData.TypeTable.Auxiliary:
                        RegistryDictionaryPcitureEditor.QuotePlugin(myAuxiliaryTab, true);
                        break;
                    // Any TypeTable value not listed above throws, so a new check type needs its
                    // own case and a matching tab.
                    default:
                        throw TemplateEventArgs.QuotePlugin();
                }
            }
            else if (RegistrySet.QuotePlugin(PaneType.QuotePlugin(e), OutlineTree.QuotePlugin(71778)))
            {
                if (ProcessProvider.QuotePlugin(myVm) == CheckSetupData.TypeTable.CrackWidth)
                {
                    QueueTreePcitureEditor.SelectDisk(crackWidthTabControl);
                }
                else if (ProcessProvider.QuotePlugin(myVm) == CheckSetupData.TypeTable.CheckDeflection)
                {
                    AssemblyEditorPcitureEditor.SelectDisk(checkDeflectionTabControl);
                }
            }
        }

        private void radTabControl_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            var obj = e;
            // Each branch compares the element at index 0 of the value taken from the event args
            // with one tab; a selection that matches no tab changes nothing in myVm.
            if (AspectListResourceContext.QuotePlugin(ClientLayoutPcitureEditor.QuotePlugin(obj), 0) == mySummaryTab)
            {
                // The summary, ULS strength, bond and deflection tabs write their type only when
                // their related view-model value is non-null; the crack width, stress, check
                // deflection and auxiliary tabs write it unconditionally.
                if (PackageSet.QuotePlugin(myVm) != null)
                {
                    StoreQueueResourceContext.QuotePlugin(myVm, CheckSetupData.TypeTable.Unknown);
                }
            }
            else if (AspectListResourceContext.QuotePlugin(ClientLayoutPcitureEditor.QuotePlugin(obj), 0) == myUlsStrengthTab)
            {
                if (ConfigStack.QuotePlugin(myVm) != null)
                {
                    StoreQueueResourceContext.QuotePlugin(myVm, CheckSetupData.TypeTable.StrengthCheck);
                }
            }
            else if (AspectListResourceContext.QuotePlugin(ClientLayoutPcitureEditor.QuotePlugin(obj), 0) == myBondModelTab)
            {
                if (QueuePcitureEditor.QuotePlugin(myVm) != null)
                {
                    StoreQueueResourceContext.QuotePlugin(myVm, CheckSetupData.TypeTable.BondCheck);
                }
            }
            else if (AspectListResourceContext.QuotePlugin(ClientLayoutPcitureEditor.QuotePlugin(obj), 0) == myDeflectionTab)
            {
                if (BuilderContextPcitureEditor.QuotePlugin(myVm) != null)
                {
                    StoreQueueResourceContext.QuotePlugin(myVm, CheckSetupData.TypeTable.Deflection);
                }
            }
            else if (AspectListResourceContext.QuotePlugin(ClientLayoutPcitureEditor.QuotePlugin(obj), 0) == myCrackWidthTab)
            {
                StoreQueueResourceContext.QuotePlugin(myVm, CheckSetupData.TypeTable.CrackWidth);
            }
            else if (AspectListResourceContext.QuotePlugin(ClientLayoutPcitureEditor.QuotePlugin(obj), 0) == myStressTab)
            {
                StoreQueueResourceContext.QuotePlugin(myVm, CheckSetupData.TypeTable.StressLimitation);
            }
            else if (AspectListResourceContext.QuotePlugin(ClientLayoutPcitureEditor.QuotePlugin(obj), 0) == myCheckDeflectionTab)
            {
                StoreQueueResourceContext.QuotePlugin(myVm, CheckSetupData.TypeTable.CheckDeflection);
            }
            else if (AspectListResourceContext.QuotePlugin(ClientLayoutPcitureEditor.QuotePlugin(obj), 0) == myAuxiliaryTab)
            {
                StoreQueueResourceContext.QuotePlugin(myVm, CheckSetupData.TypeTable.Auxiliary);
            }
        }

        public void Dispose()
        {
            // Disposal hands this view to two helpers in turn, the first with the flag true.
            GroupDictionaryPcitureEditor.QuotePlugin(this, true);
            ActivityTreePcitureEditor.QuotePlugin(this);
        }

        private bool disposed;

        /// <summary>
        /// Acts only while disposed is false and disposing is true, passing myVm together with the
        /// constructor's handler to MenuItemManagerPcitureEditor.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    MenuItemManagerPcitureEditor.QuotePlugin(myVm, myVm_PropertyChanged);
                }
            }
        }

        private void designViewControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!bLoaded)
            {
                // The owner comes from myVm via ConnectionContextResourceContext, and Unloaded
                // passes the same owner and the same method to the counterpart helper.
                PcitureTreeResourceContext.QuotePlugin(ConnectionContextResourceContext.SelectDisk(myVm), Owner_OnChangedDRDesignItem);
                bLoaded = true;
            }
        }

        private void designViewControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (bLoaded)
            {
                OptionsDesignerResourceContext.QuotePlugin(ConnectionContextResourceContext.SelectDisk(myVm), Owner_OnChangedDRDesignItem);
                bLoaded = false;
            }
        }

        /// <summary>
        /// Callback handed over on load; each call passes myVm to
        /// GroupEditorPcitureEditor.SelectDisk.
        /// </summary>
        void Owner_OnChangedDRDesignItem()
        {
            GroupEditorPcitureEditor.SelectDisk(myVm);
        }
    }
}
