/*
 * Code-behind for a tab control that shows check results, one tab per entry in the view model's
 * TabResults. When the view model sets CreateCheckTabs, the tab headers are rebuilt, either on
 * load or on the next selection change. Otherwise, a selection change renders the chosen check
 * into an HtmlControl placed in the selected tab. The canUpdateViewConcreteResult flag is cleared
 * while tabs are rebuilt and set again afterwards, so UpdateViewConcreteResult is not called from
 * the selection handler during that window.
 */
using PrideZa.Diagnostics;
using GALVENO.Results.Checks;
using GALVENO.ConcServicePresentation;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Linq;
using PrideZa.WebBrowser.Html;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using GALVENO.Results.GFRP;
using CI.SingleCheckProject;
using GALVENO.Results.GFRP.Psm;
using GALVENO.UI.Common;
using GALVENO.Results;

namespace GALVENO.UI.Concrete.ServicePoint
{
    using BasicTypes;
    /// <summary>
    /// Interaction logic for AllResultTabsView.xaml
    /// </summary>
    public partial class AllResultTabsView : ObjectPresentationControl
    {
        /// <summary>
        /// False from construction until the first CreateTabs finishes. It is also false while
        /// CreateTabs clears and refills the tabs.
        /// </summary>
        private bool canUpdateViewConcreteResult;

        #region Constructor and help methods

        /// <summary>
        /// Constructor.
        /// </summary>
        public AllResultTabsView()
        {
            this.InitializeComponent();
            this.canUpdateViewConcreteResult = false;
        }
        #endregion

        /// <summary>
        /// Static, so all instances of this view share one logger.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("services.concrete.gui.presenters.results.allresulttabs");

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as AllResultTabsVM;
            if (vm != null && vm.CreateCheckTabs)
            { 
                this.CreateTabs(vm);
            }
        }

        private void ResultsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ideaLogger.LogTrace("Results selection changed");

                var vm = this.DataContext as AllResultTabsVM;
                if (vm != null)
                {
                    // A pending rebuild takes priority. In that call no result is presented;
                    // CreateTabs itself calls UpdateViewConcreteResult at its end.
                    if (vm.CreateCheckTabs)
                    {
                        this.CreateTabs(vm);
                    }
                    else if (vm.CanRefreshResults)
                    {
                        if (this.canUpdateViewConcreteResult)
                        {
                            vm.UpdateViewConcreteResult();
                        }

                        // Guards against an index that is out of step with the tabs, for example
                        // -1 or an index kept from a longer list before a rebuild.
                        if (vm.SelectedResultInx >= 0 && vm.SelectedResultInx < this.tabs.Items.Count)
                        {
                            IResultCheckBase checkBase = vm.ViewModel.GetResultCheckBaseToPresentPreview(vm.SelectedResultState.ToString());
                            // Without a project, the Selected combination is used.
                            ActualResultCombi actualResultCombi = (vm.ViewModel.Project != null) ? vm.ViewModel.Project.ResultPresentationSetting.ActualResultCombi : ActualResultCombi.Selected;

                            if (this.tabs.Items[vm.SelectedResultInx] is TabItem item)
                            {
                                // The first presentation creates the HtmlControl, and later
                                // selections of the same tab reuse it.
                                HtmlControl webBrowser = item.Content == null ? new HtmlControl() : item.Content as HtmlControl;
                                webBrowser.VerticalContentAlignment = VerticalAlignment.Stretch;
                                webBrowser.HorizontalContentAlignment = HorizontalAlignment.Stretch;

                                vm.ViewModel.PresentResult(checkBase, actualResultCombi, webBrowser);
                                item.Content = webBrowser;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged and not rethrown, so a failed render leaves the tab as
                // it was.
                ideaLogger.LogError($"ResultsSelectionChanged failed", ex);
            }
        }



        private void CreateTabs(AllResultTabsVM vm)
        {
            this.canUpdateViewConcreteResult = false;

            // Cleared first so that selection events raised by the rebuild do not start another
            // rebuild.
            vm.CreateCheckTabs = false;
            // The previous index is kept and restored at the end, clamped to at least 0. For
            // example, -1 becomes 0 and 2 stays 2.
            int actResultInx = vm.SelectedResultInx;
            vm.SelectedResultInx = 0; // set to 0 to zero

            this.tabs.Items.Clear();

            // Allows later selection changes to present results.
            vm.CanRefreshResults = true;

            ActualResultCombi actualResultCombi = (vm.ViewModel.Project == null) ?
                ActualResultCombi.Selected : vm.ViewModel.Project.ResultPresentationSetting.ActualResultCombi;

            // One empty tab is added per TabResults entry, in enumeration order; its content is
            // filled only when the tab is selected.
            foreach (var kv in vm.TabResults)
            {
                TabItem tabItem = new TabItem();
                tabItem.Header = vm.GetCheckName(kv.Value);
                this.tabs.Items.Add(tabItem);
            }

            vm.SelectedResultInx = Math.Max(0, actResultInx);
            this.canUpdateViewConcreteResult = true;

            vm.UpdateViewConcreteResult();
        }
    }
}
