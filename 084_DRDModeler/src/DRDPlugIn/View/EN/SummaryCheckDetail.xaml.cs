/*
 * Shows the detail of one summary check group and links it to the owning TaskCheckVM. The data
 * context handler caches the group as myVM and uses its summary check type to show either
 * summaryListULS or summaryListSLS. SetTaskCheckVM then picks the group's current item by a type
 * number read from the task view model. That lookup only happens when myVM has been set first.
 */
using DRDModeler.DRDPlugIn.Model;
using DRDModeler.ViewModel.DialogManagement;
using SyneLin.Controls;
using SyneLin.OM;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn.View.EN
{
    /// <summary>
    /// Interaction logic for SummaryCheckDetail.xaml
    /// </summary>
    public partial class SummaryCheckDetail : UserControl
    {
        /// <summary>
        /// Group shown by this control, set only in the data context handler; it is null when the
        /// data context is not a SummaryCheckGroupResDataVM.
        /// </summary>
        SummaryCheckGroupResDataVM myVM;
        TaskCheckVM taskCheckVM;
        
        public SummaryCheckDetail()
        {
            TreeNodeHelperPcitureEditor.QuotePlugin(this);
            ControlProvider.QuotePlugin(this, new DependencyPropertyChangedEventHandler(SummaryCheckDetail_DataContextChanged));
            myVM = null;
            taskCheckVM = null;
        }

        internal void SetTaskCheckVM(TaskCheckVM vm)
        {
            taskCheckVM = vm;
            // Stays 0 when myVM or its summary value is null, so the lookup below then falls back
            // to the first item unless some item's type converts to 0.
            int actCheckType = 0;
            if (myVM != null)
            {
                if (RegistryPcitureEditor.QuotePlugin(myVM) != null)
                {
                    SummaryCheckResData.SummaryCheckType checkType = DialogHelperPcitureEditor.QuotePlugin(RegistryPcitureEditor.QuotePlugin(myVM));
                    // For DetailedCookBook the wanted type number comes from taskCheckVM through
                    // DialogStreamPcitureEditor, and for UlsProfileCheck through PcitureProvider;
                    // any other type throws NotSupportedException.
                    switch (checkType)
                    {
                        case SummaryCheckResData.SummaryCheckType.DetailedCookBook:
                            actCheckType = DialogStreamPcitureEditor.QuotePlugin(taskCheckVM);
                            break;
                        case SummaryCheckResData.SummaryCheckType.UlsProfileCheck:
                            actCheckType = PcitureProvider.QuotePlugin(taskCheckVM);
                            break;
                        default:
                            throw new NotSupportedException("Unsupported Summary check type!");
                    }
                }
            }
            if (AddinSettings.QuotePlugin(myVM) != null)
            {
                // Picks the first item whose type, cast to int, equals actCheckType, or else the
                // first item, and null for an empty collection. For example, with actCheckType 2,
                // item types 1, 2, 2 give the first type-2 item, and item types 1, 3 give the
                // type-1 item.
                ContextProviderPcitureEditor.QuotePlugin(myVM,
                    AddinSettings.QuotePlugin(myVM).Any((SummaryCheckResData c) => (int)DialogHelperPcitureEditor.QuotePlugin(c) == actCheckType) ?
                    AddinSettings.QuotePlugin(myVM).FirstOrDefault((SummaryCheckResData c) => (int)DialogHelperPcitureEditor.QuotePlugin(c) == actCheckType) :
                    AddinSettings.QuotePlugin(myVM).FirstOrDefault());
            }
            // summaryList_SelectionChanged runs this same call on every list selection change.
            ConnectionServicePcitureEditor.QuotePlugin(this);
        }

        private void designViewControl_Loaded(object sender, RoutedEventArgs e)
        {
            object dataContext = AssistantOptions.QuotePlugin(this);
        }

        private void SummaryCheckDetail_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            myVM = AssistantOptions.QuotePlugin(this) as SummaryCheckGroupResDataVM;
            if (myVM != null)
            {
                if (RegistryPcitureEditor.QuotePlugin(myVM) != null)
                {
                    SummaryCheckResData.SummaryCheckType checkType = DialogHelperPcitureEditor.QuotePlugin(RegistryPcitureEditor.QuotePlugin(myVM));
                    // DetailedCookBook shows the ULS list and collapses the SLS list,
                    // UlsProfileCheck does the reverse, and other types throw; with a null myVM or
                    // a null summary value, both lists keep their current visibility.
                    switch (checkType)
                    {
                        case SummaryCheckResData.SummaryCheckType.DetailedCookBook:
                            ServerEventArgs.QuotePlugin(this.summaryListULS, Visibility.Visible);
                            ServerEventArgs.QuotePlugin(this.summaryListSLS, Visibility.Collapsed);
                            break;
                        case SummaryCheckResData.SummaryCheckType.UlsProfileCheck:
                            ServerEventArgs.QuotePlugin(this.summaryListULS, Visibility.Collapsed);
                            ServerEventArgs.QuotePlugin(this.summaryListSLS, Visibility.Visible);
                            break;
                        default:
                            throw new NotSupportedException("Unsupported Summary check type!");
                    }
                }
            }
        }

        /// <summary>
        /// Copies the type number of the item from EmulatorServicePcitureEditor into taskCheckVM,
        /// using MenuLayoutPcitureEditor for DetailedCookBook and AspectConverterPcitureEditor for
        /// UlsProfileCheck; it does nothing while myVM or its summary value is null.
        /// </summary>
        void SetSelectedId()
        {
            if (myVM != null)
            {
                if (RegistryPcitureEditor.QuotePlugin(myVM) != null)
                {
                    SummaryCheckResData.SummaryCheckType checkType = DialogHelperPcitureEditor.QuotePlugin(RegistryPcitureEditor.QuotePlugin(myVM));
                    switch (checkType)
                    {
                        case SummaryCheckResData.SummaryCheckType.DetailedCookBook:
                            MenuLayoutPcitureEditor.QuotePlugin(taskCheckVM, (int)DialogHelperPcitureEditor.QuotePlugin(EmulatorServicePcitureEditor.QuotePlugin(myVM)));
                            break;
                        case SummaryCheckResData.SummaryCheckType.UlsProfileCheck:
                            AspectConverterPcitureEditor.QuotePlugin(taskCheckVM, (int)DialogHelperPcitureEditor.QuotePlugin(EmulatorServicePcitureEditor.QuotePlugin(myVM)));
                            break;
                        default:
                            throw new NotSupportedException("Unsupported Summary check type!");
                    }
                }
            }
        }

        /// <summary>
        /// Each selection change reruns the helper that SetTaskCheckVM ends with.
        /// </summary>
        private void summaryList_SelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e)
        {
            ConnectionServicePcitureEditor.QuotePlugin(this);
        }
    }
}
