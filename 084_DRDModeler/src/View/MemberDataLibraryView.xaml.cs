/*
 * Code-behind for a view over a MainEditorVM that wires the header table's add and remove buttons
 * to the ribbon view model. It subscribes to the member-data service's actual-item event on Loaded
 * and unsubscribes on Unloaded. A flag keeps each subscription and unsubscription paired.
 */
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SyneLin.WsBase.Controls;
using SyneLin.Controls;
using SyneLin.DRDesign.Descriptions;
using SyneLin.WsBase.Controls.PropertyGridEditor;
using SyneLin.Resources;
using SyneLin.WsBase;
using SyneLin.WsCommon;
using SyneLin.MprlEditor;
using SyneLin.Controls.CustomizeColumns;

namespace DRDModeler.View
{
    public partial class MemberDataLibraryView : UserControl
    {
        /// <summary>
        /// Is null when DataContext is not a MainEditorVM, and every handler below dereferences it
        /// without a check.
        /// </summary>
        private DRDModeler.PlugIn.MainEditorVM myVM { get { return DataContext as DRDModeler.PlugIn.MainEditorVM; } }

        #region CTor

        public MemberDataLibraryView(DRDModeler.PlugIn.MainEditorVM vm)
        {
            InitializeComponent();
            DataContext = vm;

            // Both buttons share the ribbon as DataContext, so their Tag strings are the only
            // thing that tells them apart.
            headerTable.AddButton.DataContext = vm.Ribbon;
            headerTable.AddButton.Tag = "Add";
            headerTable.RemoveButton.DataContext = vm.Ribbon;
            headerTable.RemoveButton.Tag = "Remove";
        }
        #endregion
        /// <summary>
        /// WPF can raise Loaded again when the control re-enters the tree, so this flag stops a
        /// second subscription and pairs each one with an unsubscribe.
        /// </summary>
        private bool bLoaded = false;

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (bLoaded == false)
            {
                myVM.MemberDataService.OnChangedActualItem += MemberData_OnChangedActualItem;

                if (myVM.MemberDataService.ActualItem != null)
                {
                    // Brings the service's already-selected item into view on first display.
                    headerTable.ScrollTo(myVM.MemberDataService.ActualItem);
                }

                myVM.Ribbon.OnRibbonSelectionData();

                bLoaded = true;
            }
        }

        void MemberData_OnChangedActualItem(DRDModeler.PlugIn.MemberDataVM old, DRDModeler.PlugIn.MemberDataVM _new)
        {
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (bLoaded)
            {
                // Detaching matters because the service's event keeps a reference to this view and
                // would keep it reachable after it leaves the tree.
                myVM.MemberDataService.OnChangedActualItem -= MemberData_OnChangedActualItem;

                bLoaded = false;
            }
        }
    }
    /// <summary>
    /// DataGrid specialized for the New DR design groups.
    /// </summary>
    public class MemberDataGrid : DiGridView<DRDModeler.PlugIn.MemberDataVM>
    {
        #region CTor

        /// <summary>
        /// Fixes DiGridView's row type to MemberDataVM and adds no behaviour of its own.
        /// </summary>
        public MemberDataGrid() : base()
        {
        }
        #endregion
    }
}
