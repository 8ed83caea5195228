/*
 * Code-behind for the main design list view that routes its buttons to the view model's
 * MainRequest command with the string parameters "Add", "Delete", "Edit" and "Copy". On the first
 * Loaded event it subscribes to the editor's current-item change to refresh the copy button's
 * enabled state, runs that refresh once when an item already exists, clears IsModified and
 * re-queries command availability. Unloaded removes the subscription. The bLoaded flag pairs these
 * two steps so repeated Loaded events do not attach duplicate handlers.
 */
using DRDModeler.PlugIn;
using SyneLin.Controls;
using SyneLin.WsBase.Controls;
using Sysctrl = System.Windows.Controls;
using System.Linq;
using System.Windows;

namespace DRDModeler.View
{
    public partial class MainDRDesignView
    {
        #region Construction/Destructation

        public MainDRDesignView(MainEditorVM inputVM)
        {
            this.InitializeComponent();

            this.DataContext = inputVM;

            headerTable.AddButton.Command = inputVM.MainRequest;
            headerTable.AddButton.CommandParameter = "Add";
            headerTable.DeleteButton.Command = inputVM.MainRequest;
            headerTable.DeleteButton.CommandParameter = "Delete";
        }
        #endregion

        /// <summary>
        /// Read from DataContext on every access; it returns null if the DataContext is not a
        /// MainEditorVM.
        /// </summary>
        MainEditorVM myVM
        {
            get { return DataContext as MainEditorVM; }
        }

        #region IControllerUserControl

        bool bLoaded = false;

        private void UserControl_Loaded( object sender, RoutedEventArgs e )
        {
            if ( !bLoaded )
            {
                myVM.Editor.OnChangedActualItem += DRDesign_OnChangedActualItem;

                if ( myVM.Editor.EditableMainData != null )
                {
                    // Passes null as the previous item so the copy button reflects the data that
                    // was already present before the subscription.
                    DRDesign_OnChangedActualItem( null, myVM.Editor.EditableMainData );
                }

                if ( myVM.Editor.EditableMainData != null )
                {
                    // Clears the modified flag after the initial sync so that loading the view is
                    // not counted as an edit.
                    myVM.IsModified = false;
                }

                myVM.MainRequest.RaiseCanExecuteChanged();
                bLoaded = true;
            }
        }

        private void DRDesign_OnChangedActualItem( MainDataVM arg1, MainDataVM arg2 )
        {
            //update state of buttons in GUI
            CopyButtonEnable();
        }


        #endregion

        #region Eventhandling

        #region Copy

        private void CopyButtonEnable()
        {
            // Enabled only when an editor exists and MainList has at least one entry; an empty
            // list disables copying.
            headerTable.CopyButtonEnabled = myVM != null && myVM.Editor != null && myVM.Editor.MainList.Any();
        }

        void headerTable_OnAddClick( object sender, RoutedEventArgs e )
        {
        }

        private void deleteButton_Click( object sender, RoutedEventArgs e )
        {
            // The row's DataContext becomes the current element before the command runs, so
            // "Delete" acts on the clicked row rather than on the previous selection.
            dataGrid.CurrentElement = (sender as Sysctrl.Button).DataContext;
            myVM.MainRequest.Execute( "Delete" );
        }

        private void editButton_Click( object sender, RoutedEventArgs e )
        {
            dataGrid.CurrentElement = (sender as Sysctrl.Button).DataContext;
            myVM.MainRequest.Execute( "Edit" );
        }

        #endregion

        #region Unloading

        private void UserControl_Unloaded( object sender, RoutedEventArgs e )
        {
            if ( bLoaded )
            {

                myVM.Editor.OnChangedActualItem -= DRDesign_OnChangedActualItem;

                bLoaded = false;
            }
        }

        #endregion
        #endregion

        private void OnClickCopy( object sender, RoutedEventArgs e )
        {
            myVM.MainRequest.Execute( "Copy" );
        }
    }

    /// <summary>
    /// Binds DiGridView to MainDataVM rows and adds no members of its own.
    /// </summary>
    public class DRDesignDataGrid : DiGridView<MainDataVM>
    {

    }


}
